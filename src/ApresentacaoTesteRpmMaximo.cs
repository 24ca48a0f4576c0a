/*
 * Avalonia user control for the maximum RPM test screen that builds two pieces of UI in code: a
 * danger confirmation popup and a gradient divider border. The constructor stores the popup
 * builder as the "PopUpPerigo" resource before InitializeComponent, so the resource is already
 * present when the markup loads. The popup's buttons find the CloseDialogCommand of the enclosing
 * DialogHost through a binding. The start button also runs the view model's IniciarCommand.
 * CriarBordaDivisoria and CriarParada set their values at Template priority.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Documents;
using Avalonia.Controls.Templates;
using Avalonia.Data;
using Avalonia.Layout;
using Avalonia.Media;
using Avalonia.Media.Immutable;
using Avalonia.Threading;
using Solribex.Apresentacao.Avalonia.Buttons;
using Solribex.Apresentacao.Avalonia.PopUp.DialogHostComp;
using Solribex.Maquina.Cadastro.ServicoAplicacao;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao;
using Solribex.Mathematics.Model;

namespace Solribex.Maquina.Controladores.ControladorFertil.Apresentacao;

public partial class ApresentacaoTesteRpmMaximo : UserControl
{
    public ApresentacaoTesteRpmMaximo()
    {
        // FuncDataTemplate calls the builder each time the template is applied, so every popup
        // gets its own control tree. Both lambda parameters are ignored, so the content never
        // depends on the data item.
        Resources["PopUpPerigo"] = new FuncDataTemplate<object>((_, _) => CriarConteudoPopUpPerigo());
        InitializeComponent();
    }

    /// <summary>
    /// Stacks the title, subtitle, body text and a centered row of two 350-wide buttons inside a
    /// dark red border with rounded corners.
    /// </summary>
    private Control CriarConteudoPopUpPerigo()
    {
        // Each heading is made of three runs: the localized text, a space and "!", so the
        // exclamation mark is never part of the translated string.
        var titulo = new TextBlock
        {
            FontSize = 48,
            FontWeight = FontWeight.Bold,
            Foreground = new ImmutableSolidColorBrush(0xFFFFFFFF),
            HorizontalAlignment = HorizontalAlignment.Center,
            Margin = new Thickness(0, 0, 0, 24),
            Inlines = new InlineCollection { new Run(StringsFertil.PopupPerigoTitle), " ", new Run("!") },
        };

        var subtitulo = new TextBlock
        {
            Margin = new Thickness(0, 0, 0, 24),
            FontSize = 38,
            FontWeight = FontWeight.Bold,
            Foreground = new ImmutableSolidColorBrush(0xFFFFFFFF),
            HorizontalAlignment = HorizontalAlignment.Center,
            Inlines = new InlineCollection { new Run(StringsFertil.PopupPerigoSubtitulo), " ", new Run("!") },
        };

        // In the body, the second phrase is highlighted in amber semibold and follows the first on
        // the same line. The third and fourth phrases each start on a new line, and wrapping is
        // enabled for long translations.
        var texto = new TextBlock
        {
            FontSize = 32,
            Foreground = new ImmutableSolidColorBrush(0xFFFFFFFF),
            HorizontalAlignment = HorizontalAlignment.Center,
            Margin = new Thickness(0, 0, 0, 36.5),
            TextAlignment = TextAlignment.Center,
            TextWrapping = TextWrapping.Wrap,
            Inlines = new InlineCollection
            {
                new Run(StringsFertil.PopUpPerigoTexto1),
                " ",
                new Run(StringsFertil.PopUpPerigoTexto2) { Foreground = new ImmutableSolidColorBrush(0xFFFFC140), FontWeight = FontWeight.SemiBold },
                new LineBreak(),
                new Run(StringsFertil.PopUpPerigoTexto3),
                new LineBreak(),
                new Run(StringsFertil.PopUpPerigoTexto4),
            },
        };

        var botaoCancelar = new VButton
        {
            VText = StringsFertil.PopUpAtencaoVolumeBotaoCancelar,
            Height = 70,
            VCornerRadius = new CornerRadius(8),
            VNormalBackground = new ImmutableSolidColorBrush(0xFFEFEFEF),
            VFontSize = 32,
            VNormalForeground = new ImmutableSolidColorBrush(0xFF000000),
            VPressedBackground = new ImmutableSolidColorBrush(0xFFDCDCDC),
            VPressedForeground = new ImmutableSolidColorBrush(0xFF000000),
            VTextHorizontalAlignment = HorizontalAlignment.Center,
            VTextVerticalAlignment = VerticalAlignment.Center,
            Width = 350,
        };
        // Cancel only closes the dialog and does not touch the view model.
        botaoCancelar.Bind(Button.CommandProperty, CriarBindingFecharPerigo());

        var botaoIniciar = new VButton
        {
            VText = StringsFertil.Iniciar,
            Height = 70,
            VCornerRadius = new CornerRadius(8),
            VNormalBackground = new ImmutableSolidColorBrush(0xFFFFC140),
            VFontSize = 32,
            VNormalForeground = new ImmutableSolidColorBrush(0xFF000000),
            VPressedBackground = new ImmutableSolidColorBrush(0xFFFFA401),
            VPressedForeground = new ImmutableSolidColorBrush(0xFF000000),
            VTextHorizontalAlignment = HorizontalAlignment.Center,
            VTextVerticalAlignment = VerticalAlignment.Center,
            Width = 350,
        };
        // Start has two handlers. The Click event starts the test through the DataContext, and the
        // command binding closes the dialog. If the DataContext is not a
        // ModeloApresentacaoTesteRpmMaximo, the test is not started, but the dialog still closes.
        botaoIniciar.Click += PopUpPerigoIniciar_Click;
        botaoIniciar.Bind(Button.CommandProperty, CriarBindingFecharPerigo());

        var botoes = new StackPanel { HorizontalAlignment = HorizontalAlignment.Center, Orientation = Orientation.Horizontal, Spacing = 32 };
        botoes.Children.Add(botaoCancelar);
        botoes.Children.Add(botaoIniciar);

        var conteudo = new StackPanel();
        conteudo.Children.Add(titulo);
        conteudo.Children.Add(subtitulo);
        conteudo.Children.Add(texto);
        conteudo.Children.Add(botoes);

        return new Border
        {
            Padding = new Thickness(64, 24, 64, 28.5),
            Background = new ImmutableSolidColorBrush(0xFF6B0F1A),
            CornerRadius = new CornerRadius(12),
            Child = conteudo,
        };
    }

    /// <summary>
    /// Returns a new Binding on each call, so every button gets its own binding instance. The path
    /// is resolved against the nearest ancestor DialogHost, so the buttons close the dialog only
    /// when the content is hosted inside one.
    /// </summary>
    private static Binding CriarBindingFecharPerigo() =>
        new("CloseDialogCommand") { RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor) { AncestorType = typeof(DialogHost) } };

    /// <summary>Iniciar no popup de perigo: começa o teste.</summary>
    private void PopUpPerigoIniciar_Click(object? sender, Avalonia.Interactivity.RoutedEventArgs e) =>
        (DataContext as ModeloApresentacaoTesteRpmMaximo)?.IniciarCommand.Execute();

    /// <summary>
    /// Builds a 3-pixel line on the right edge only. Its brush runs from top (0,0) to bottom (0,1)
    /// and fades from transparent, through blue at the midpoint, back to transparent.
    /// </summary>
    private static Border CriarBordaDivisoria()
    {
        var borda = new Border();
        // Property changes are grouped between BeginInit and EndInit. Template priority lets a
        // style or local value override any of them.
        borda.BeginInit();
        borda.SetValue(Border.BorderThicknessProperty, new Thickness(0, 0, 3, 0), BindingPriority.Template);

        var gradiente = new LinearGradientBrush();
        gradiente.SetValue(LinearGradientBrush.EndPointProperty, new RelativePoint(0, 1, RelativeUnit.Relative), BindingPriority.Template);
        gradiente.SetValue(LinearGradientBrush.StartPointProperty, new RelativePoint(0, 0, RelativeUnit.Relative), BindingPriority.Template);
        gradiente.GradientStops.Add(CriarParada(Color.FromUInt32(0x00FFFFFFu), 0));
        gradiente.GradientStops.Add(CriarParada(Color.FromUInt32(0xFF43B6DBu), 0.5));
        gradiente.GradientStops.Add(CriarParada(Color.FromUInt32(0x00FFFFFFu), 1));

        borda.SetValue(Border.BorderBrushProperty, gradiente, BindingPriority.Template);
        borda.EndInit();
        return borda;
    }

    /// <summary>
    /// The offset is relative along the gradient axis, from 0 to 1. For example, 0.5 places the
    /// blue stop halfway down the border.
    /// </summary>
    private static GradientStop CriarParada(Color cor, double deslocamento)
    {
        var parada = new GradientStop();
        parada.SetValue(GradientStop.ColorProperty, cor, BindingPriority.Template);
        parada.SetValue(GradientStop.OffsetProperty, deslocamento, BindingPriority.Template);
        return parada;
    }
}
