/*
 * Builds the simulation screen in code. At the top is a speedometer whose number and bar both bind
 * to VelocidadeSimulada, and below it is a horizontal row of product cards fed from Produtos
 * through a converter. Two dialog hosts, for changing the theoretical dose and the speed, sit over
 * the whole grid. Named elements are registered in one NameScope that is attached and completed
 * last. Unloading the control stops the model.
 */
using System;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Templates;
using Avalonia.Data;
using Avalonia.Interactivity;
using Avalonia.Layout;
using Avalonia.Media;
using Avalonia.Media.Immutable;
using Solribex.Apresentacao.Avalonia.PopUp.DialogHostComp;
using Solribex.Apresentacao.Avalonia.ProgressBars;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao;


namespace Solribex.Maquina.Controladores.ControladorFertil.Apresentacao;

public partial class ApresentacaoSimulacao : UserControl
{
    /// <summary>Escala do velocímetro, em km/h.</summary>
    private const double EscalaVelocimetro = 30;

    /// <summary>
    /// These popup fields are assigned only inside InitializeComponent, so they stay unset until it
    /// runs.
    /// </summary>
    private DialogHost PopupAlterarDoseTeorica = null!;
    private DialogHost PopupAlterarVelocidade = null!;

    /// <summary>
    /// SetNameScope and Complete come after every Register call, because a completed Avalonia name
    /// scope accepts no more names.
    /// </summary>
    private void InitializeComponent()
    {
        var nomes = new NameScope();

        var velocimetro = new Border
        {
            Name = "BarGraphicSpeedometer",
            Background = new ImmutableSolidColorBrush(0xFF1A1A1A),
            BorderBrush = new ImmutableSolidColorBrush(0xFF43B6DB),
            BorderThickness = new Thickness(3),
            CornerRadius = new CornerRadius(16),
            HorizontalAlignment = HorizontalAlignment.Center,
            Margin = new Thickness(0, 48, 0, 48),
            Padding = new Thickness(48, 16),
        };
        velocimetro.Tapped += BarGraphicSpeedometer_Tapped;
        var painelVelocidade = new StackPanel { Spacing = 12 };
        var velocidade = new TextBlock
        {
            FontSize = 88,
            FontWeight = FontWeight.ExtraBold,
            Foreground = new ImmutableSolidColorBrush(0xFF76FD9E),
            HorizontalAlignment = HorizontalAlignment.Center,
        };
        velocidade.Bind(TextBlock.TextProperty, new Binding("VelocidadeSimulada") { StringFormat = "{0:0.#} km/h" });
        painelVelocidade.Children.Add(velocidade);
        var barras = new VProgressBar
        {
            Background = new ImmutableSolidColorBrush(0x00FFFFFF),
            BorderBrush = new ImmutableSolidColorBrush(0xFF43B6DB),
            BorderThickness = new Thickness(1),
            CornerRadius = new CornerRadius(100),
            Foreground = new ImmutableSolidColorBrush(0xFF5DE4FF),
            Height = 24,
            Maximum = EscalaVelocimetro,
            Width = 420,
        };
        barras.Bind(VProgressBar.ValueProperty, new Binding("VelocidadeSimulada"));
        painelVelocidade.Children.Add(barras);
        velocimetro.Child = painelVelocidade;
        nomes.Register(velocimetro.Name, velocimetro);

        var produtos = new ItemsControl
        {
            HorizontalAlignment = HorizontalAlignment.Center,
            VerticalAlignment = VerticalAlignment.Top,
            ItemTemplate = CriarModeloSimulacao(),
            ItemsPanel = new FuncTemplate<Panel?>(() => new StackPanel { Orientation = Orientation.Horizontal, Spacing = 32 }),
        };
        produtos.Bind(ItemsControl.ItemsSourceProperty, new Binding("Produtos") { Converter = CriarConversorItens(), ConverterParameter = 3 });
        Grid.SetRow(produtos, 1);

        PopupAlterarDoseTeorica = CriarPopup(NomePopupAlterarDoseTeorica, CriarConteudoPopupAlterarDoseTeorica, nomes);
        PopupAlterarVelocidade = CriarPopup("PopupAlterarVelocidade", CriarConteudoPopupAlterarVelocidade, nomes);

        Content = new Grid
        {
            RowDefinitions = new RowDefinitions("Auto,*"),
            Children = { velocimetro, produtos, PopupAlterarDoseTeorica, PopupAlterarVelocidade },
        };

        NameScope.SetNameScope(this, nomes);
        nomes.Complete();
    }

    private static DialogHost CriarPopup(string nome, Func<Control> conteudo, NameScope nomes)
    {
        // The template calls conteudo each time it builds, so each build gets fresh content.
        // ZIndex 1 draws the popup above the speedometer and the cards.
        var popup = new DialogHost { Name = nome, DialogContentTemplate = new FuncDataTemplate<object>((_, _) => conteudo()), ZIndex = 1 };
        // Spanning both rows, Auto and *, lets the popup cover the entire screen.
        Grid.SetRowSpan(popup, 2);
        nomes.Register(nome, popup);
        return popup;
    }

    /// <summary>O card de um produto: RPM do motor, dose teórica e dose real com o seu desvio (cor pelo desvio).</summary>
    private TemplateResult<Control> CriarConteudoModeloSimulacao(IServiceProvider _)
    {
        // One binding object drives three targets: the card border, the real dose text and the
        // deviation text.
        var corDoDesvio = new Binding("Desvio") { Converter = CriarConversorCor() };
        TextBlock Texto(double tamanho, string? caminho = null, string? formato = null, string? texto = null)
        {
            var bloco = new TextBlock
            {
                FontSize = tamanho,
                FontWeight = tamanho > 30 ? FontWeight.SemiBold : FontWeight.Normal,
                Foreground = new ImmutableSolidColorBrush(0xFFFFFFFF),
                HorizontalAlignment = HorizontalAlignment.Center,
                Text = texto,
            };
            // Without a path, the static texto stays as the text.
            if (caminho is not null)
                bloco.Bind(TextBlock.TextProperty, new Binding(caminho) { StringFormat = formato });
            return bloco;
        }

        var nome = Texto(36, "Nome");
        nome.Foreground = new ImmutableSolidColorBrush(0xFF5DE4FF);

        var motor = new StackPanel { HorizontalAlignment = HorizontalAlignment.Center, Orientation = Orientation.Horizontal, Spacing = 16 };
        motor.Children.Add(new PathIcon { Data = CriarGeometriaEstrutura(), Foreground = new ImmutableSolidColorBrush(0xFF43B6DB), Width = 43, Height = 40 });
        motor.Children.Add(Texto(40, "RpmAtual", "{0:F0} RPM"));

        var teorica = new StackPanel { Children = { Texto(22, texto: StringsFertil.TeoricaKgHa), Texto(40, "DoseTeorica", "{0:F0}") } };
        var real = new StackPanel { Children = { Texto(22, texto: StringsFertil.Real), Texto(40, "DoseReal", "{0:F0}") } };
        // Children[1] is the size-40 DoseReal text, not its caption.
        real.Children[1].Bind(TextBlock.ForegroundProperty, corDoDesvio);
        var seta = new PathIcon
        {
            Data = CriarGeometriaSeta(),
            Foreground = new ImmutableSolidColorBrush(0xFF93989E),
            Width = 21,
            Height = 18,
            RenderTransform = new ScaleTransform(-1, 1),
        };
        var doses = new StackPanel { HorizontalAlignment = HorizontalAlignment.Center, Orientation = Orientation.Horizontal, Spacing = 24, Children = { teorica, seta, real } };

        // For example, 2.34 shows "+2.3 %", -1.5 shows "-1.5 %" and 0 shows "0.0 %".
        var desvio = Texto(32, "Desvio", "{0:+0.0;-0.0;0.0} %");
        desvio.Bind(TextBlock.ForegroundProperty, corDoDesvio);

        var card = new Border
        {
            Background = new ImmutableSolidColorBrush(0xFF1A1A1A),
            BorderThickness = new Thickness(3),
            CornerRadius = new CornerRadius(16),
            Padding = new Thickness(24),
            Width = 380,
            Child = new StackPanel { Spacing = 20, Children = { nome, motor, doses, desvio } },
        };
        card.Bind(Border.BorderBrushProperty, corDoDesvio);
        card.Tapped += Card_Tapped;
        // Each card gets its own empty scope, separate from the control's scope.
        return new TemplateResult<Control>(card, new NameScope());
    }

    /// <summary>Ao sair da simulação, os motores param.</summary>
    protected override void OnUnloaded(RoutedEventArgs e)
    {
        base.OnUnloaded(e);
        // The null-conditional call skips stopping when no model is set.
        ModeloApresentacao?.Parar();
    }
}
