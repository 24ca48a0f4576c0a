/*
 * Builds in code the card for a popup that asks whether to start a new test. The card holds a
 * title, a wrapped message and a row with a "no" and a "yes" button. Both buttons bind their
 * Command to the same property of NovoTeste, and only "yes" also raises NovoTesteClick. The result
 * is a fixed-size dark Border for the caller to place in a dialog.
 */
namespace Solribex.Maquina.Controladores.ControladorFertil.Apresentacao;

using global::Avalonia;
using global::Avalonia.Controls;
using global::Avalonia.Controls.Documents;
using global::Avalonia.Data;
using global::Avalonia.Layout;
using global::Avalonia.Media;
using global::Avalonia.Media.Immutable;
using Solribex.Apresentacao.Avalonia.Buttons;
using Solribex.Apresentacao.Avalonia.PopUp.DialogHostComp;
using Solribex.Apresentacao.Avalonia.Preview;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao.Cadastro;

/// <summary>
/// Classe que define a Apresentacao para o componente que chama o teste 2.5 do controlador fertil
/// </summary>
public partial class ApresentacaoTesteCalibracao : UserControl<ModeloApresentacaoTesteCalibracao, ModeloControladorFertil, Void>
{
    /// <summary>
    /// Cria o conteúdo do popup que pergunta se um novo teste deve ser iniciado
    /// </summary>
    private Border CriarConteudoPopupNovoTeste()
    {
        // Builds a new Binding on each call, so each button gets its own instance. Its path is the
        // name of DialogHost's CloseDialogCommand property, read from NovoTeste instead of from
        // the button's own data context.
        Binding CriarBindingFecharDialogo() => new Binding(DialogHost.CloseDialogCommandProperty.Name)
        {
            Source = NovoTeste,
        };

        var titulo = new TextBlock
        {
            FontSize = 38,
            FontWeight = FontWeight.SemiBold,
            Foreground = new ImmutableSolidColorBrush(0xFFFFFFFFu),
            HorizontalAlignment = HorizontalAlignment.Center,
            Margin = new Thickness(0, 0, 0, 24),
        };
        // The title is built from three inlines: the localized title, a space and "!", so it reads
        // "<title> !".
        titulo.Inlines!.Add(new Run(StringsFertil.PopupSalvarTitle));
        titulo.Inlines.Add(" ");
        titulo.Inlines.Add(new Run("!"));

        // Wrapping and center alignment let a long localized message break across centered lines
        // inside the 860-wide card, and the 36.5 bottom margin keeps it apart from the buttons.
        var texto = new TextBlock
        {
            FontSize = 32,
            Foreground = new ImmutableSolidColorBrush(0xFFFFFFFFu),
            HorizontalAlignment = HorizontalAlignment.Center,
            Margin = new Thickness(0, 0, 0, 36.5),
            Text = StringsFertil.PopupNovoText,
            TextAlignment = TextAlignment.Center,
            TextWrapping = TextWrapping.Wrap,
        };

        var botaoNao = new VButton();
        botaoNao.Bind(Button.CommandProperty, CriarBindingFecharDialogo());
        botaoNao.Height = 70;
        // In the horizontal row, this right margin is the only gap between the two 350-wide
        // buttons.
        botaoNao.Margin = new Thickness(0, 0, 32, 0);
        botaoNao.VCornerRadius = new CornerRadius(8);
        botaoNao.VFontSize = 32;
        botaoNao.VNormalBackground = new ImmutableSolidColorBrush(0xFFFFFFFFu);
        botaoNao.VNormalForeground = new ImmutableSolidColorBrush(0xFF000000u);
        botaoNao.VPressedBackground = new ImmutableSolidColorBrush(0xFF43B6DBu);
        botaoNao.VPressedForeground = new ImmutableSolidColorBrush(0xFF000000u);
        botaoNao.VText = StringsFertil.OperacaoPopUpDoseNao;
        botaoNao.VTextHorizontalAlignment = HorizontalAlignment.Center;
        botaoNao.VTextVerticalAlignment = VerticalAlignment.Center;
        botaoNao.Width = 350;

        var botaoSim = new VButton();
        // Besides the shared command, "yes" raises NovoTesteClick, which is what sets it apart
        // from "no".
        botaoSim.Click += this.NovoTesteClick;
        botaoSim.Bind(Button.CommandProperty, CriarBindingFecharDialogo());
        botaoSim.Height = 70;
        botaoSim.VCornerRadius = new CornerRadius(8);
        botaoSim.VFontSize = 32;
        // Only the normal background tells the two buttons apart; the pressed colors and the black
        // text are the same for both.
        botaoSim.VNormalBackground = new ImmutableSolidColorBrush(0xFF5DE4FFu);
        botaoSim.VNormalForeground = new ImmutableSolidColorBrush(0xFF000000u);
        botaoSim.VPressedBackground = new ImmutableSolidColorBrush(0xFF43B6DBu);
        botaoSim.VPressedForeground = new ImmutableSolidColorBrush(0xFF000000u);
        botaoSim.VText = StringsFertil.Sim;
        botaoSim.VTextHorizontalAlignment = HorizontalAlignment.Center;
        botaoSim.VTextVerticalAlignment = VerticalAlignment.Center;
        botaoSim.Width = 350;

        var botoes = new StackPanel
        {
            HorizontalAlignment = HorizontalAlignment.Center,
            Orientation = Orientation.Horizontal,
        };
        // The order in which the buttons are added sets their order on screen, with "no" on the
        // left, where its right margin takes effect.
        botoes.Children.Add(botaoNao);
        botoes.Children.Add(botaoSim);

        var painel = new StackPanel
        {
            VerticalAlignment = VerticalAlignment.Center,
        };
        painel.Children.Add(titulo);
        painel.Children.Add(texto);
        painel.Children.Add(botoes);

        // Width and height are fixed, so content taller than 313 is not given more room.
        return new Border
        {
            Background = new ImmutableSolidColorBrush(0xFF101010u),
            CornerRadius = new CornerRadius(12),
            Height = 313,
            Width = 860,
            Child = painel,
        };
    }
}
