/*
 * Builds in code the content of a popup for entering a new simulated speed. It stacks a dimmed,
 * blurred backdrop and a dark card in the same grid cell. The card holds a title, a numeric box
 * bound two-way to NovaVelocidadeSimulada, and two buttons. Both buttons run the close command of
 * PopupAlterarVelocidade. The confirm button is also gated by PodeAlterarVelocidade and raises
 * PopUpConfirmarAlteracaoVelocidade on click.
 */
using Avalonia.Interactivity;
using Avalonia.Controls;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao;
using Solribex.Apresentacao.Avalonia.PopUp.DialogHostComp;
using Avalonia.Layout;
using Solribex.Apresentacao.Avalonia.Inputs.TextBoxTypes.NumericNullTextBoxes;
using Avalonia;
using Avalonia.Data;
using Avalonia.Media;
using Avalonia.Media.Immutable;
using Avalonia.Input;
using Avalonia.Input.TextInput;
using Solribex.Apresentacao.Avalonia.Buttons;

namespace Solribex.Maquina.Controladores.ControladorFertil.Apresentacao;

public partial class ApresentacaoSimulacao : UserControl
{
    private Control CriarConteudoPopupAlterarVelocidade()
    {
        var grid = new Grid
        {
            HorizontalAlignment = HorizontalAlignment.Center,
            VerticalAlignment = VerticalAlignment.Center
        };
        // An empty-path binding keeps the grid's data context tied to the inherited one, so the
        // relative paths used below resolve against it.
        grid[!StyledElement.DataContextProperty] = new Binding();

        // Added first, so it is drawn beneath the card; both children share the grid's single cell
        // and overlap.
        grid.Children.Add(new Border
        {
            Background = new ImmutableSolidColorBrush(0xFF132E41),
            Effect = new BlurEffect { Radius = 30 },
            Height = 800,
            Opacity = 0.8,
            Width = 1280
        });

        var painel = new StackPanel();

        painel.Children.Add(new TextBlock
        {
            FontSize = 38,
            FontWeight = FontWeight.SemiBold,
            Foreground = new ImmutableSolidColorBrush(0xFFFFFFFF),
            HorizontalAlignment = HorizontalAlignment.Center,
            Margin = new Thickness(0, 24, 0, 24),
            Text = StringsFertil.NovaVelocidade
        });

        // Negative values are refused and input is capped at 7 characters, so only short
        // non-negative speeds can be typed.
        var caixaVelocidade = new FloatNumericNullTextBox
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
        // Marks the box as numeric input for the text input system, such as an on-screen keyboard.
        TextInputOptions.SetContentType(caixaVelocidade, TextInputContentType.Number);
        // Two-way, so each value typed here is written back to NovaVelocidadeSimulada.
        caixaVelocidade[!FloatNumericNullTextBox.ValorNumericoProperty] = new Binding("NovaVelocidadeSimulada") { Mode = BindingMode.TwoWay };
        painel.Children.Add(caixaVelocidade);

        var painelBotoes = new StackPanel
        {
            HorizontalAlignment = HorizontalAlignment.Center,
            Margin = new Thickness(32),
            Orientation = Orientation.Horizontal
        };

        var botaoFechar = new VButton
        {
            FontSize = 36,
            FontWeight = FontWeight.SemiBold,
            Height = 70,
            Margin = new Thickness(0, 0, 32, 0),
            VCornerRadius = new CornerRadius(8),
            VNormalBackground = new ImmutableSolidColorBrush(0xFFEFEFEF),
            VNormalForeground = new ImmutableSolidColorBrush(0xFF000000),
            VPressedBackground = new ImmutableSolidColorBrush(0xFF43B6DB),
            VPressedForeground = new ImmutableSolidColorBrush(0xFF000000),
            VText = StringsFertil.PopUpFinalizadoFechar,
            VTextHorizontalAlignment = HorizontalAlignment.Center,
            VTextVerticalAlignment = VerticalAlignment.Center,
            Width = 350
        };
        // The path is the close-command property's name read from PopupAlterarVelocidade itself
        // rather than from the data context, so this button only closes the dialog.
        botaoFechar[!Button.CommandProperty] = new Binding(DialogHost.CloseDialogCommandProperty.Name)
        {
            Source = PopupAlterarVelocidade
        };
        painelBotoes.Children.Add(botaoFechar);

        var botaoAlterar = new VButton
        {
            FontSize = 36,
            FontWeight = FontWeight.SemiBold,
            Height = 70,
            VCornerRadius = new CornerRadius(8),
            VNormalBackground = new ImmutableSolidColorBrush(0xFF5DE4FF),
            VNormalForeground = new ImmutableSolidColorBrush(0xFF000000),
            VPressedBackground = new ImmutableSolidColorBrush(0xFF43B6DB),
            VPressedForeground = new ImmutableSolidColorBrush(0xFF000000),
            VText = StringsFertil.Alterar,
            VTextHorizontalAlignment = HorizontalAlignment.Center,
            VTextVerticalAlignment = VerticalAlignment.Center,
            Width = 350
        };
        // Uses the same close command as the close button, so confirming also dismisses the popup.
        botaoAlterar[!Button.CommandProperty] = new Binding(DialogHost.CloseDialogCommandProperty.Name)
        {
            Source = PopupAlterarVelocidade
        };
        // The button stays disabled while PodeAlterarVelocidade is false.
        botaoAlterar[!InputElement.IsEnabledProperty] = new Binding("PodeAlterarVelocidade");
        // This Click handler is the only thing that distinguishes confirming from closing.
        botaoAlterar.Click += PopUpConfirmarAlteracaoVelocidade;
        painelBotoes.Children.Add(botaoAlterar);

        painel.Children.Add(painelBotoes);

        // ZIndex 4 keeps the card above the backdrop regardless of child order; its 860 by 293
        // size frames the title, box and button row.
        grid.Children.Add(new Border
        {
            Background = new ImmutableSolidColorBrush(0xFF101010),
            CornerRadius = new CornerRadius(12),
            Height = 293,
            Width = 860,
            ZIndex = 4,
            Child = painel
        });

        // The caller places the returned grid as the popup's content.
        return grid;
    }
}
