/*
 * Builds, entirely in code, the confirmation popup for saving a calibration and exposes it as data
 * templates. The window is a fixed-size dark card holding a title, a two-line message and a
 * Cancel/Save button row. Both buttons bind their Command to the close-dialog command read from
 * SalvarTeste, so either one dismisses the dialog. Only the Save button also runs
 * SaveButton_Click.
 */
using System;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Documents;
using Avalonia.Controls.Templates;
using Avalonia.Data;
using Avalonia.Interactivity;
using Avalonia.Layout;
using Avalonia.Media;
using Avalonia.Media.Immutable;
using Solribex.Apresentacao.Avalonia.Buttons;
using Solribex.Apresentacao.Avalonia.PopUp.DialogHostComp;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao;

namespace Solribex.Maquina.Controladores.ControladorFertil.Apresentacao
{
    public partial class ApresentacaoCalibracao : UserControl
    {
        /// <summary>
        /// The predicate accepts any data, so this template always matches. Each use calls
        /// CriarPopupSalvar again and gets a new control tree, so no controls are shared between
        /// showings.
        /// </summary>
        private IDataTemplate CriarTemplatePopupSalvar()
        {
            return new FuncDataTemplate(_ => true, (_, _) => CriarPopupSalvar());
        }

        private Control CriarPopupSalvar()
        {
            var titulo = new TextBlock
            {
                FontSize = 38,
                FontWeight = FontWeight.SemiBold,
                Foreground = new ImmutableSolidColorBrush(0xFFFFFFFF),
                HorizontalAlignment = HorizontalAlignment.Center,
                Margin = new Thickness(0, 0, 0, 24)
            };
            // The title is assembled from three inlines, the localized text, a space and a
            // separate "!" run, rather than from a single string.
            titulo.Inlines.Add(new Run(StringsFertil.PopupSalvarTitle));
            titulo.Inlines.Add(" ");
            titulo.Inlines.Add(new Run("!"));

            var texto = new TextBlock
            {
                FontSize = 32,
                Foreground = new ImmutableSolidColorBrush(0xFFFFFFFF),
                HorizontalAlignment = HorizontalAlignment.Center,
                Margin = new Thickness(0, 0, 0, 36.5),
                TextAlignment = TextAlignment.Center,
                TextWrapping = TextWrapping.Wrap
            };
            // The LineBreak forces the two localized sentences onto separate lines. Wrap and
            // centered alignment handle any line that is still too long for the card.
            texto.Inlines.Add(new Run(StringsFertil.PopupSalvarText1));
            texto.Inlines.Add(new LineBreak());
            texto.Inlines.Add(new Run(StringsFertil.PopupSalvarText2));

            // The 32-unit right margin is the only gap between the buttons, because Save has none.
            // The row is 350 + 32 + 350 = 732 wide, which fits inside the 900-wide card minus 20 +
            // 20 padding, leaving 860.
            var botaoCancelar = new VButton
            {
                VText = StringsFertil.PopupSalvarCancelar,
                Height = 70,
                Margin = new Thickness(0, 0, 32, 0),
                VCornerRadius = new CornerRadius(8),
                VFontSize = 32,
                VNormalBackground = new ImmutableSolidColorBrush(0xFFFFFFFF),
                VNormalForeground = new ImmutableSolidColorBrush(0xFF000000),
                VPressedBackground = new ImmutableSolidColorBrush(0xFF43B6DB),
                VPressedForeground = new ImmutableSolidColorBrush(0xFF000000),
                VTextHorizontalAlignment = HorizontalAlignment.Center,
                VTextVerticalAlignment = VerticalAlignment.Center,
                Width = 350
            };
            // The Command binding is what makes Cancel close the dialog. It has no click handler.
            botaoCancelar.Bind(Button.CommandProperty, CriarBindingFecharDialogo());

            var botaoSalvar = new VButton
            {
                VText = StringsFertil.PopupSalvarBotaoTexto,
                Height = 70,
                IsEnabled = true,
                VCornerRadius = new CornerRadius(8),
                VFontSize = 32,
                VNormalBackground = new ImmutableSolidColorBrush(0xFF5DE4FF),
                VNormalForeground = new ImmutableSolidColorBrush(0xFF000000),
                VPressedBackground = new ImmutableSolidColorBrush(0xFF43B6DB),
                VPressedForeground = new ImmutableSolidColorBrush(0xFF000000),
                VTextHorizontalAlignment = HorizontalAlignment.Center,
                VTextVerticalAlignment = VerticalAlignment.Center,
                Width = 350
            };
            // Save is wired to both the click handler and the close command. Direct | Bubble lets
            // the handler see the click raised on the button itself.
            botaoSalvar.AddHandler(Button.ClickEvent, SaveButton_Click, RoutingStrategies.Direct | RoutingStrategies.Bubble);
            botaoSalvar.Bind(Button.CommandProperty, CriarBindingFecharDialogo());

            var botoes = new StackPanel
            {
                HorizontalAlignment = HorizontalAlignment.Center,
                Orientation = Orientation.Horizontal
            };
            botoes.Children.Add(botaoCancelar);
            botoes.Children.Add(botaoSalvar);

            var conteudo = new StackPanel
            {
                VerticalAlignment = VerticalAlignment.Center
            };
            conteudo.Children.Add(titulo);
            conteudo.Children.Add(texto);
            conteudo.Children.Add(botoes);

            // The fixed 360-high card centers the content stack vertically.
            return new Border
            {
                Background = new ImmutableSolidColorBrush(0xFF101010),
                CornerRadius = new CornerRadius(12),
                Height = 360,
                Padding = new Thickness(20, 0, 20, 0),
                Width = 900,
                Child = conteudo
            };
        }

        /// <summary>
        /// Builds a new Binding on every call, so each button gets its own instance. The path is
        /// the name of DialogHost's CloseDialogCommand property, read from SalvarTeste.
        /// </summary>
        private Binding CriarBindingFecharDialogo()
        {
            return new Binding
            {
                Source = SalvarTeste,
                Path = DialogHost.CloseDialogCommandProperty.Name
            };
        }

        /// <summary>
        /// Uses the same match-anything pattern as the save template. It builds new content through
        /// CriarConteudoSeguinte each time it is applied.
        /// </summary>
        private IDataTemplate CriarTemplateSeguinte()
        {
            return new FuncDataTemplate(_ => true, (_, _) => CriarConteudoSeguinte());
        }
    }
}
