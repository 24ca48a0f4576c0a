/*
 * Builds in code the pieces of this partial view that are not declared in markup. A vector icon
 * geometry is parsed from path data, and a data template produces the "saved" confirmation
 * content. That content stacks a title, a message and a close button inside a dark bordered box.
 * The close button borrows its command from the dialog host named "SalvarPopUp", so pressing it
 * closes that dialog.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Templates;
using Avalonia.Layout;
using Avalonia.Media;
using Avalonia.Media.Immutable;
using Solribex.Apresentacao.Avalonia.Buttons;
using Solribex.Apresentacao.Avalonia.PopUp.DialogHostComp;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao;

namespace Solribex.Maquina.Controladores.ControladorFertil.Apresentacao;

public partial class ApresentacaoConfiguracaoMotorHidraulicoAvancado
{
    /// <summary>
    /// Path data in the geometry mini-language, with coordinates within a 32 by 32 box. It is
    /// parsed on each call to CriarIconeEletronica.
    /// </summary>
    private const string DadosIconeEletronica = @"
            M20 10C21.0625 10 22 10.9375 22 12V20C22 21.125 21.0625 22 20 22H12C10.875 22 10 21.125 10 20V12C10 10.9375 10.875 10 12 10H20ZM19 19V13H13V19H19ZM30.5 17.5H28V20.5H30.5C31.3125 20.5 32 21.1875 32 22C32 22.875 31.3125 23.5 30.5 23.5H28V24C28 26.25 26.1875 28 24 28H23.5V30.5C23.5 31.375 22.8125 32 22 32C21.125 32 20.5 31.375 20.5 30.5V28H17.5V30.5C17.5 31.375 16.8125 32 16 32C15.125 32 14.5 31.375 14.5 30.5V28H11.5V30.5C11.5 31.375 10.8125 32 10 32C9.125 32 8.5 31.375 8.5 30.5V28H8C5.75 28 4 26.25 4 24V23.5H1.5C0.625 23.5 0 22.875 0 22C0 21.1875 0.625 20.5 1.5 20.5H4V17.5H1.5C0.625 17.5 0 16.875 0 16C0 15.1875 0.625 14.5 1.5 14.5H4V11.5H1.5C0.625 11.5 0 10.875 0 10C0 9.1875 0.625 8.5 1.5 8.5H4V8C4 5.8125 5.75 4 8 4H8.5V1.5C8.5 0.6875 9.125 0 10 0C10.8125 0 11.5 0.6875 11.5 1.5V4H14.5V1.5C14.5 0.6875 15.125 0 16 0C16.8125 0 17.5 0.6875 17.5 1.5V4H20.5V1.5C20.5 0.6875 21.125 0 22 0C22.8125 0 23.5 0.6875 23.5 1.5V4H24C26.1875 4 28 5.8125 28 8V8.5H30.5C31.3125 8.5 32 9.1875 32 10C32 10.875 31.3125 11.5 30.5 11.5H28V14.5H30.5C31.3125 14.5 32 15.1875 32 16C32 16.875 31.3125 17.5 30.5 17.5ZM25 24V8C25 7.5 24.5 7 24 7H8C7.4375 7 7 7.5 7 8V24C7 24.5625 7.4375 25 8 25H24C24.5 25 25 24.5625 25 24Z
        ";

    /// <summary>
    /// Each call returns a new StreamGeometry. A malformed path string would make Parse throw here.
    /// </summary>
    private static StreamGeometry CriarIconeEletronica()
    {
        return StreamGeometry.Parse(DadosIconeEletronica);
    }

    private IDataTemplate CriarTemplateSalvo()
    {
        // The template ignores its data item and name scope and builds a fresh control tree each
        // time. This matters because a control can have only one parent.
        return new FuncDataTemplate<object>((_, _) => CriarConteudoSalvo());
    }

    private Control CriarConteudoSalvo()
    {
        var painel = new StackPanel();

        // Colors are 0xAARRGGBB, so 0xFFFFFFFF is opaque white. Thickness(0, 24) gives 24 above
        // and below and none at the sides.
        painel.Children.Add(new TextBlock
        {
            FontSize = 38,
            FontWeight = FontWeight.SemiBold,
            Foreground = new ImmutableSolidColorBrush(0xFFFFFFFF),
            HorizontalAlignment = HorizontalAlignment.Center,
            Margin = new Thickness(0, 24),
            Text = StringsFertil.Sucesso
        });

        painel.Children.Add(new TextBlock
        {
            FontSize = 34,
            FontWeight = FontWeight.Normal,
            Foreground = new ImmutableSolidColorBrush(0xFFFFFFFF),
            HorizontalAlignment = HorizontalAlignment.Center,
            Margin = new Thickness(0, 0, 0, 24),
            Text = StringsFertil.ConfigAppSalvas
        });

        var botaoFechar = new VButton
        {
            Width = 350,
            Height = 70,
            VText = StringsFertil.Fechar,
            VCornerRadius = new CornerRadius(8),
            VTextHorizontalAlignment = HorizontalAlignment.Center,
            VTextVerticalAlignment = VerticalAlignment.Center,
            VFontSize = 32,
            VNormalBackground = new ImmutableSolidColorBrush(0xFF5DE4FF),
            VNormalForeground = new ImmutableSolidColorBrush(0xFF000000),
            VPressedBackground = new ImmutableSolidColorBrush(0xFF43B6DB),
            VPressedForeground = new ImmutableSolidColorBrush(0xFF000000)
        };

        // FindControl searches this view's name scope. If no "SalvarPopUp" exists, the button gets
        // no command and pressing it does nothing.
        var dialogo = this.FindControl<DialogHost>("SalvarPopUp");
        if (dialogo != null)
            botaoFechar[!Button.CommandProperty] = dialogo[!DialogHost.CloseDialogCommandProperty];

        painel.Children.Add(botaoFechar);

        // The fixed size of 860 by 257 must fit the title, the message and the 70-high button with
        // their 24-unit margins.
        return new Border
        {
            Width = 860,
            Height = 257,
            CornerRadius = new CornerRadius(12),
            Background = new ImmutableSolidColorBrush(0xFF101010),
            Child = painel
        };
    }
}
