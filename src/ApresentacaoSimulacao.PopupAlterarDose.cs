/*
 * Builds, in code, the content of a popup for changing the theoretical dose. A grid takes the data
 * context it inherits and holds a blurred full-size backdrop and a centred dark window. The window
 * has a title, a numeric box bound two-way to NovaDoseTeorica, and two buttons. Both buttons run
 * the enclosing DialogHost's close command, and the alter button is also enabled by
 * DoseTeoricaValida and raises PopUpConfirmarAlteracaoDose on click.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Data;
using Avalonia.Input.TextInput;
using Avalonia.Layout;
using Avalonia.Media;
using Solribex.Apresentacao.Avalonia.Buttons;
using Solribex.Apresentacao.Avalonia.Inputs.TextBoxTypes.NumericNullTextBoxes;
using Solribex.Apresentacao.Avalonia.PopUp.DialogHostComp;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao;

namespace Solribex.Maquina.Controladores.ControladorFertil.Apresentacao;

public partial class ApresentacaoSimulacao : UserControl
{
    private const string NomePopupAlterarDoseTeorica = "PopupAlterarDoseTeorica";

    /// <summary>
    /// Returns a new control tree on each call, with nothing cached, so each popup instance gets
    /// its own bindings and Click subscription.
    /// </summary>
    private Control CriarConteudoPopupAlterarDoseTeorica()
    {
        var grid = new Grid
        {
            HorizontalAlignment = HorizontalAlignment.Center,
            VerticalAlignment = VerticalAlignment.Center
        };
        // A binding with no path on DataContext makes the grid use whatever data context it
        // inherits where it is placed. NovaDoseTeorica and DoseTeoricaValida below resolve against
        // that object.
        grid.Bind(DataContextProperty, new Binding());

        // A 1280 by 800 backdrop at 0.8 opacity with a 30-pixel blur, drawn behind the window in
        // the same grid cell.
        var fundoDesfocado = new Border
        {
            Background = new SolidColorBrush(Color.FromUInt32(0xFF132E41)),
            Effect = Avalonia.Media.Effect.Parse("blur(30)"),
            Height = 800,
            Opacity = 0.8,
            Width = 1280
        };
        grid.Children.Add(fundoDesfocado);

        // Both borders share one grid cell, and ZIndex 4 keeps this 860 by 293 window drawn over
        // the backdrop.
        var janela = new Border
        {
            Background = new SolidColorBrush(Color.FromUInt32(0xFF101010)),
            CornerRadius = new CornerRadius(12),
            Height = 293,
            Width = 860,
            ZIndex = 4
        };
        grid.Children.Add(janela);

        var conteudo = new StackPanel();
        janela.Child = conteudo;

        var titulo = new TextBlock
        {
            FontSize = 38,
            FontWeight = FontWeight.SemiBold,
            Foreground = new SolidColorBrush(Colors.White),
            HorizontalAlignment = HorizontalAlignment.Center,
            Margin = new Thickness(0, 24, 0, 24),
            Text = StringsFertil.PopupTituloAlterarDoseTeorica
        };
        conteudo.Children.Add(titulo);

        // Entry is limited to seven characters with negatives rejected, so for example 1234.56
        // fits.
        var caixaDose = new FloatNumericNullTextBox
        {
            VBorderThickness = new Thickness(4),
            VBorderThicknessFocus = new Thickness(4),
            VContentFontSize = 34,
            VContentFontWeight = FontWeight.SemiBold,
            VIsDescriptionVisible = false,
            VAcceptNegative = false,
            VTextBoxPadding = new Thickness(0),
            VTextBoxTextAlignment = TextAlignment.Center,
            MaxWidth = 370,
            VMaxLength = 7,
            VTextWatermark = StringsFertil.InsiraValor
        };
        // Marks the box as numeric input so touch or soft keyboards can offer a number layout.
        TextInputOptions.SetContentType(caixaDose, TextInputContentType.Number);
        // Two-way, so the parsed value typed here is written back to NovaDoseTeorica on the data
        // context.
        caixaDose.Bind(FloatNumericNullTextBox.ValorNumericoProperty, new Binding("NovaDoseTeorica") { Mode = BindingMode.TwoWay });
        conteudo.Children.Add(caixaDose);

        var botoes = new StackPanel
        {
            HorizontalAlignment = HorizontalAlignment.Center,
            Margin = new Thickness(32),
            Orientation = Orientation.Horizontal
        };
        conteudo.Children.Add(botoes);

        var botaoFechar = new VButton
        {
            FontSize = 36,
            FontWeight = FontWeight.SemiBold,
            Height = 70,
            Margin = new Thickness(0, 0, 32, 0),
            VCornerRadius = new CornerRadius(8),
            VNormalBackground = new SolidColorBrush(Color.FromUInt32(0xFFEFEFEF)),
            VNormalForeground = new SolidColorBrush(Color.FromUInt32(0xFF000000)),
            VPressedBackground = new SolidColorBrush(Color.FromUInt32(0xFF43B6DB)),
            VPressedForeground = new SolidColorBrush(Color.FromUInt32(0xFF000000)),
            VText = StringsFertil.PopUpFinalizadoFechar,
            VTextHorizontalAlignment = HorizontalAlignment.Center,
            VTextVerticalAlignment = VerticalAlignment.Center,
            Width = 350
        };
        // Closing uses the DialogHost's command rather than a handler, and it resolves only once
        // this content sits inside a DialogHost.
        botaoFechar.Bind(Button.CommandProperty, CriarBindingFecharPopup());
        botoes.Children.Add(botaoFechar);

        var botaoAlterar = new VButton
        {
            FontSize = 36,
            FontWeight = FontWeight.SemiBold,
            Height = 70,
            VCornerRadius = new CornerRadius(8),
            VNormalBackground = new SolidColorBrush(Color.FromUInt32(0xFF5DE4FF)),
            VNormalForeground = new SolidColorBrush(Color.FromUInt32(0xFF000000)),
            VPressedBackground = new SolidColorBrush(Color.FromUInt32(0xFF43B6DB)),
            VPressedForeground = new SolidColorBrush(Color.FromUInt32(0xFF000000)),
            VText = StringsFertil.Alterar,
            VTextHorizontalAlignment = HorizontalAlignment.Center,
            VTextVerticalAlignment = VerticalAlignment.Center,
            Width = 350
        };
        // The alter button also closes the dialog through the same command binding as the close
        // button.
        botaoAlterar.Bind(Button.CommandProperty, CriarBindingFecharPopup());
        // The button can only be pressed while DoseTeoricaValida is true.
        botaoAlterar.Bind(IsEnabledProperty, new Binding("DoseTeoricaValida"));
        botaoAlterar.Click += PopUpConfirmarAlteracaoDose;
        botoes.Children.Add(botaoAlterar);

        return grid;
    }

    /// <summary>
    /// Finds the nearest DialogHost ancestor of the bound button and binds to its
    /// CloseDialogCommand. Each call creates a separate binding object, one per button.
    /// </summary>
    private static Binding CriarBindingFecharPopup()
    {
        return new Binding
        {
            RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor) { AncestorType = typeof(DialogHost) },
            Path = nameof(DialogHost.CloseDialogCommand)
        };
    }
}
