/*
 * Builds the tank-filling screen in code: deferred popup and item templates, TankCard styles, a
 * header, a tank list bound to ProdutosTanque, back and fill buttons, and two overlay dialog hosts
 * spanning both rows.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Controls.Templates;
using Avalonia.Data;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Layout;
using Avalonia.Media;
using Avalonia.Media.Immutable;
using Avalonia.Styling;
using Solribex.Apresentacao.Avalonia.Buttons;
using Solribex.Apresentacao.Avalonia.Headers;
using Solribex.Apresentacao.Avalonia.PopUp.DialogHostComp;
using Solribex.Apresentacao.Avalonia.Preview;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao.Base;

namespace Solribex.Maquina.Controladores.ControladorFertil.Apresentacao;

public partial class ApresentacaoAbastecerTanque : UserControl<ModeloApresentacaoAbastecerTanque, EntradaAbastecerTanque, SaidaAbastecerTanque>
{
    /// <summary>
    /// Assigned inside InitializeComponent, so it is null until that runs.
    /// </summary>
    private DialogHost AbastecerPopUp;
    private DialogHost PopupPerguntarSeVoltarSemSalvar;

    /// <summary>
    /// Templates are registered before FindResource looks them up below; the tank list switches to
    /// the single-product template whenever ItemCount is exactly 1.
    /// </summary>
    private void InitializeComponent()
    {
        var nomes = new NameScope();

        var recursos = (ResourceDictionary)Resources;
        recursos.AddDeferred("PopUpAbastecer", _ => CriarPopUpAbastecer());
        recursos.AddDeferred("PopupPerguntarSeVoltarSemSalvar", _ => CriarPopupPerguntarSeVoltarSemSalvar());
        recursos.AddDeferred("1PTemplate", _ => CriarTemplateUmProduto());
        recursos.AddDeferred("3PTemplate", _ => CriarTemplateTresProdutos());

        Styles.Add(new Style(x => x.OfType<ToggleButton>().Class("TankCard"))
        {
            Setters =
            {
                new Setter(TemplatedControl.BackgroundProperty, new ImmutableSolidColorBrush(0x00FFFFFFu)),
                new Setter(ToggleButton.IsCheckedProperty, new Binding("Selecionado")),
                new Setter(ContentControl.ContentProperty, new Binding("CapacidadeTanque")),
                new Setter(TemplatedControl.ForegroundProperty, new ImmutableSolidColorBrush(0xFFFAFAFAu)),
                new Setter(TemplatedControl.TemplateProperty, new FuncControlTemplate<ToggleButton>(CriarConteudoTankCard)),
            }
        });
        Styles.Add(new Style(x => x.OfType<ToggleButton>().Class("TankCard").Class(":checked").Template().OfType<Border>().Name("mainBorder"))
        {
            Setters =
            {
                new Setter(Border.BackgroundProperty, new ImmutableSolidColorBrush(0xFF43B6DBu)),
            }
        });
        Styles.Add(new Style(x => x.OfType<ToggleButton>().Class("TankCard").Class(":checked").Template().OfType<TextBlock>().Name("txtCapacidade"))
        {
            Setters =
            {
                new Setter(TextBlock.ForegroundProperty, new ImmutableSolidColorBrush(0xFF000000u)),
            }
        });
        Styles.Add(new Style(x => x.OfType<TextBlock>().Class("NomeProduto"))
        {
            Setters =
            {
                new Setter(Layoutable.MarginProperty, new Thickness(0, 25, 0, 5)),
                new Setter(TextBlock.FontSizeProperty, 32d),
                new Setter(TextBlock.TextAlignmentProperty, TextAlignment.Center),
            }
        });

        var grade = new Grid { Width = 1280 };
        grade.RowDefinitions.Add(new RowDefinition(64, GridUnitType.Pixel));
        grade.RowDefinitions.Add(new RowDefinition(736, GridUnitType.Pixel));

        var cabecalho = new VHeader
        {
            VButtonIconTwoForeground = new ImmutableSolidColorBrush(0xFFFC1D2Fu),
            VButtonNormalBackground = new ImmutableSolidColorBrush(0x00FFFFFFu),
            VButtonPressedBackground = new ImmutableSolidColorBrush(0x00FFFFFFu),
            VButtonSolribexHeight = 50,
            VFirstText = StringsFertil.TanqueDoProduto,
            VHeaderBackground = new ImmutableSolidColorBrush(0xFF000000u),
            VIconsPartWidth = 264,
            VIsFirstTextVisible = true,
            VIsSecondTextVisible = true,
            VTextsFontSize = 32,
            VTextsFontWeight = FontWeight.Medium,
            VTextsForeground = new ImmutableSolidColorBrush(0xFF5DE4FFu),
            VTextsWidth = 767,
            VerticalAlignment = VerticalAlignment.Top,
        };
        Grid.SetRow(cabecalho, 0);
        cabecalho.Bind(VHeader.VButtonIconTwoProperty, cabecalho.GetResourceObservable("nameSolribex"));
        grade.Children.Add(cabecalho);

        var tanques = new ItemsControl
        {
            HorizontalAlignment = HorizontalAlignment.Center,
            ItemsPanel = new FuncTemplate<Panel?>(CriarPainelItens),
        };
        tanques.Bind(ItemsControl.ItemsSourceProperty, new Binding("ProdutosTanque"));
        Grid.SetRow(tanques, 1);
        tanques.Styles.Add(new Style(x => x.OfType<ItemsControl>())
        {
            Setters =
            {
                new Setter(ItemsControl.ItemTemplateProperty, this.FindResource("3PTemplate")),
            }
        });
        tanques.Styles.Add(new Style(x => x.OfType<ItemsControl>().Class("singleitem"))
        {
            Setters =
            {
                new Setter(ItemsControl.ItemTemplateProperty, this.FindResource("1PTemplate")),
            }
        });
        tanques.PropertyChanged += (_, e) => { if (e.Property == ItemsControl.ItemCountProperty) tanques.Classes.Set("singleitem", tanques.ItemCount == 1); };
        grade.Children.Add(tanques);

        var botoes = new Panel();
        Grid.SetRow(botoes, 1);

        var botaoVoltar = new VButton
        {
            FontFamily = new FontFamily("Roboto"),
            Height = 70,
            HorizontalAlignment = HorizontalAlignment.Left,
            Margin = new Thickness(48, 0, 0, 48),
            VBorderThickness = new Thickness(2),
            VCornerRadius = new CornerRadius(100),
            VFontSize = 32,
            VFontWeight = FontWeight.SemiBold,
            VNormalBackground = new ImmutableSolidColorBrush(0x00FFFFFFu),
            VNormalBorderBrush = new ImmutableSolidColorBrush(0xFF9DFDFFu),
            VNormalForeground = new ImmutableSolidColorBrush(0xFF9DFDFFu),
            VPressedBackground = new ImmutableSolidColorBrush(0xFF43B6DBu),
            VPressedForeground = new ImmutableSolidColorBrush(0xFF000000u),
            VText = StringsFertil.Voltar,
            VTextHorizontalAlignment = HorizontalAlignment.Center,
            VTextVerticalAlignment = VerticalAlignment.Center,
            VerticalAlignment = VerticalAlignment.Bottom,
            Width = 172,
        };
        botaoVoltar.AddHandler(InputElement.TappedEvent, BotaoVoltar_Tapped, RoutingStrategies.Direct | RoutingStrategies.Bubble);
        botoes.Children.Add(botaoVoltar);

        var botaoAbastecer = new VButton
        {
            Name = "botaoAbastecer",
            FontFamily = new FontFamily("Roboto"),
            Height = 70,
            HorizontalAlignment = HorizontalAlignment.Right,
            Margin = new Thickness(48, 0, 48, 48),
            VBorderThickness = new Thickness(2),
            VCornerRadius = new CornerRadius(100),
            VFontSize = 32,
            VFontWeight = FontWeight.SemiBold,
            VNormalBackground = new ImmutableSolidColorBrush(0xFF5DE4FFu),
            VNormalBorderBrush = new ImmutableSolidColorBrush(0xFF9DFDFFu),
            VNormalForeground = new ImmutableSolidColorBrush(0xFF000000u),
            VPressedBackground = new ImmutableSolidColorBrush(0xFF43B6DBu),
            VPressedForeground = new ImmutableSolidColorBrush(0xFF000000u),
            VText = StringsFertil.Abastecer,
            VTextHorizontalAlignment = HorizontalAlignment.Center,
            VTextVerticalAlignment = VerticalAlignment.Center,
            VerticalAlignment = VerticalAlignment.Bottom,
            Width = 227,
        };
        nomes.Register("botaoAbastecer", botaoAbastecer);
        botaoAbastecer.Bind(Button.CommandProperty, new Binding("ComandoAbastecer"));
        botaoAbastecer.Bind(InputElement.IsEnabledProperty, new Binding("HabilitarAbastecer"));
        botoes.Children.Add(botaoAbastecer);
        grade.Children.Add(botoes);

        var abastecerPopUp = new DialogHost
        {
            Name = "AbastecerPopUp",
            HorizontalAlignment = HorizontalAlignment.Center,
            VerticalAlignment = VerticalAlignment.Center,
            Background = new ImmutableSolidColorBrush(0x00FFFFFFu),
            ZIndex = 1,
        };
        nomes.Register("AbastecerPopUp", abastecerPopUp);
        Grid.SetRow(abastecerPopUp, 0);
        Grid.SetRowSpan(abastecerPopUp, 2);
        abastecerPopUp.SetValue(DialogHost.DialogContentTemplateProperty, this.FindResource("PopUpAbastecer"));
        AbastecerPopUp = abastecerPopUp;
        grade.Children.Add(abastecerPopUp);

        var popupPerguntarSeVoltarSemSalvar = new DialogHost
        {
            HorizontalAlignment = HorizontalAlignment.Center,
            VerticalAlignment = VerticalAlignment.Center,
            Background = new ImmutableSolidColorBrush(0x00FFFFFFu),
            ZIndex = 1,
            Name = "PopupPerguntarSeVoltarSemSalvar",
        };
        Grid.SetRow(popupPerguntarSeVoltarSemSalvar, 0);
        Grid.SetRowSpan(popupPerguntarSeVoltarSemSalvar, 2);
        popupPerguntarSeVoltarSemSalvar.SetValue(DialogHost.DialogContentTemplateProperty, this.FindResource("PopupPerguntarSeVoltarSemSalvar"));
        nomes.Register("PopupPerguntarSeVoltarSemSalvar", popupPerguntarSeVoltarSemSalvar);
        PopupPerguntarSeVoltarSemSalvar = popupPerguntarSeVoltarSemSalvar;
        grade.Children.Add(popupPerguntarSeVoltarSemSalvar);

        Content = new Viewbox { Child = grade };

        NameScope.SetNameScope(this, nomes);
        nomes.Complete();
    }
}
