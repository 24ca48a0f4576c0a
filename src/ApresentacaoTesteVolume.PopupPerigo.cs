/*
 * Builds the danger popup for the volume test in code. The popup is a rounded Border holding a
 * header (a title between two warning icons), a subtitle, a message with one highlighted phrase,
 * and a row of two buttons. CriarConteudoPerigo assembles the tree and returns the root Border.
 * CriarIconeAlerta and CriarBotao/ConfigurarBotao supply the repeated pieces. Both buttons close
 * the surrounding DialogHost through a binding, and only the start button also runs
 * IniciarTesteVolume_Click.
 */
namespace Solribex.Maquina.Controladores.ControladorFertil.Apresentacao;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Documents;
using Avalonia.Data;
using Avalonia.Interactivity;
using Avalonia.Layout;
using Avalonia.Media;
using Avalonia.Media.Immutable;
using Solribex.Apresentacao.Avalonia.Buttons;
using Solribex.Apresentacao.Avalonia.PopUp.DialogHostComp;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao;

public partial class ApresentacaoTesteVolume : UserControl
{
    /// <summary>
    /// Colours are packed ARGB values passed straight to ImmutableSolidColorBrush, so the top byte
    /// is alpha. CorAlerta is used for the icons and highlighted text, and as the start button's
    /// pressed background.
    /// </summary>
    private const uint CorFundoPerigo = 0xFF6B0F1A;
    private const uint CorAlerta = 0xFFFFC140;
    private const uint CorBranco = 0xFFFFFFFF;
    private const uint CorPreto = 0xFF000000;
    private const uint CorBotaoNormal = 0xFFEFEFEF;
    private const uint CorBotaoPressionado = 0xFFDCDCDC;

    /// <summary>
    /// Each call builds a new, unattached tree and subscribes a new start button, so every caller
    /// gets its own controls and places the returned Border itself.
    /// </summary>
    private Border CriarConteudoPerigo()
    {
        var borda = new Border
        {
            Padding = new Thickness(64, 24, 64, 28.5),
            Background = new ImmutableSolidColorBrush(CorFundoPerigo),
            CornerRadius = new CornerRadius(12)
        };

        var conteudo = new StackPanel();
        borda.Child = conteudo;

        // A plain Panel draws its children over each other, so the left icon, centred title and
        // right icon share this 444-wide area instead of stacking. The fixed width decides how far
        // apart the icons sit.
        var cabecalho = new Panel
        {
            Width = 444,
            Margin = new Thickness(0, 0, 0, 24)
        };
        conteudo.Children.Add(cabecalho);

        cabecalho.Children.Add(CriarIconeAlerta(HorizontalAlignment.Left));

        var titulo = new TextBlock
        {
            FontSize = 48,
            FontWeight = FontWeight.Bold,
            Foreground = new ImmutableSolidColorBrush(CorBranco),
            VerticalAlignment = VerticalAlignment.Center,
            HorizontalAlignment = HorizontalAlignment.Center
        };
        titulo.Inlines.Add(new Run { Text = StringsFertil.PopupPerigoTitle });
        // The title text and the exclamation mark are separate runs joined by a space run.
        titulo.Inlines.Add(" ");
        titulo.Inlines.Add(new Run { Text = "!" });
        cabecalho.Children.Add(titulo);

        cabecalho.Children.Add(CriarIconeAlerta(HorizontalAlignment.Right));

        var subtitulo = new TextBlock
        {
            FontSize = 38,
            FontWeight = FontWeight.Bold,
            Foreground = new ImmutableSolidColorBrush(CorBranco),
            HorizontalAlignment = HorizontalAlignment.Center,
            Margin = new Thickness(0, 0, 0, 24)
        };
        subtitulo.Inlines.Add(new Run { Text = StringsFertil.PopupPerigoSubtitulo });
        subtitulo.Inlines.Add(" ");
        subtitulo.Inlines.Add(new Run { Text = "!" });
        conteudo.Children.Add(subtitulo);

        var texto = new TextBlock
        {
            FontSize = 32,
            FontWeight = FontWeight.Normal,
            Foreground = new ImmutableSolidColorBrush(CorBranco),
            HorizontalAlignment = HorizontalAlignment.Center,
            Margin = new Thickness(0, 0, 0, 36.5),
            TextAlignment = TextAlignment.Center,
            TextWrapping = TextWrapping.Wrap,
            VerticalAlignment = VerticalAlignment.Bottom
        };
        texto.Inlines.Add(new Run { Text = StringsFertil.PopUpPerigoTexto1 });
        texto.Inlines.Add(" ");
        // Only this run overrides colour and weight, so it stands out from the white text. The
        // LineBreaks push the third and fourth strings onto their own lines, while wrapping can
        // still split long ones.
        texto.Inlines.Add(new Run
        {
            Text = StringsFertil.PopUpPerigoTexto2,
            Foreground = new ImmutableSolidColorBrush(CorAlerta),
            FontWeight = FontWeight.SemiBold
        });
        texto.Inlines.Add(new LineBreak());
        texto.Inlines.Add(new Run { Text = StringsFertil.PopUpPerigoTexto3 });
        texto.Inlines.Add(new LineBreak());
        texto.Inlines.Add(new Run { Text = StringsFertil.PopUpPerigoTexto4 });
        conteudo.Children.Add(texto);

        var botoes = new StackPanel
        {
            HorizontalAlignment = HorizontalAlignment.Center,
            Orientation = Orientation.Horizontal,
            Spacing = 32
        };
        conteudo.Children.Add(botoes);

        // The cancel button has no Click handler, so its only effect is the close command bound in
        // ConfigurarBotao.
        var botaoCancelar = CriarBotao(StringsFertil.PopUpAtencaoVolumeBotaoCancelar, CorBotaoPressionado);
        botoes.Children.Add(botaoCancelar);

        var botaoIniciar = new VButton();
        // A click raises this handler and also executes the bound close command, so starting the
        // test closes the dialog too.
        botaoIniciar.Click += IniciarTesteVolume_Click;
        ConfigurarBotao(botaoIniciar, StringsFertil.PopupPerigoBotaoTexto, CorAlerta);
        botoes.Children.Add(botaoIniciar);

        return borda;
    }

    private PathIcon CriarIconeAlerta(HorizontalAlignment alinhamento)
    {
        // If the Warning resource is missing or is not a Geometry, the cast yields null and the
        // icon draws nothing.
        return new PathIcon
        {
            Data = this.FindResource("Warning") as Geometry,
            Foreground = new ImmutableSolidColorBrush(CorAlerta),
            Height = 72,
            HorizontalAlignment = alinhamento,
            VerticalAlignment = VerticalAlignment.Center,
            Width = 64
        };
    }

    private static VButton CriarBotao(string texto, uint corPressionado)
    {
        var botao = new VButton();
        ConfigurarBotao(botao, texto, corPressionado);
        return botao;
    }

    private static void ConfigurarBotao(VButton botao, string texto, uint corPressionado)
    {
        // The command is resolved on the nearest DialogHost ancestor, so it only takes effect once
        // the button sits inside a DialogHost. With no such ancestor, a click closes nothing.
        botao.Bind(Button.CommandProperty, new Binding
        {
            RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor) { AncestorType = typeof(DialogHost) },
            Path = DialogHost.CloseDialogCommandProperty.Name
        });
        botao.Height = 70;
        botao.VCornerRadius = new CornerRadius(8);
        botao.VNormalBackground = new ImmutableSolidColorBrush(CorBotaoNormal);
        botao.VFontSize = 32;
        botao.VNormalForeground = new ImmutableSolidColorBrush(CorPreto);
        // Only the pressed background differs between buttons; every other setting, including the
        // 350x70 size, is shared.
        botao.VPressedBackground = new ImmutableSolidColorBrush(corPressionado);
        botao.VPressedForeground = new ImmutableSolidColorBrush(CorPreto);
        botao.VText = texto;
        botao.VTextHorizontalAlignment = HorizontalAlignment.Center;
        botao.VTextVerticalAlignment = VerticalAlignment.Center;
        botao.Width = 350;
    }
}
