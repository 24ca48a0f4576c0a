/*
 * Builds, in code, the content of the dialog that asks the user to confirm starting a calibration
 * test. It produces a dark rounded panel with a title, two wrapped text blocks and a
 * Cancel/Calibrate button row. Both buttons bind their Command to CloseDialogCommand on the
 * element named "IniciarTestePopup" in this control's name scope, so either one closes the dialog.
 * The Calibrate button also runs IniciarColeta_OnClick, which is declared elsewhere in this
 * partial class.
 */
using System;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia;
using Avalonia.Controls.Templates;
using Avalonia.Markup.Xaml;
using Avalonia.Markup.Xaml.Templates;
using Avalonia.Markup.Xaml.MarkupExtensions;
using Avalonia.Media;
using Avalonia.Media.Imaging;
using Avalonia.Styling;
using Solribex.Apresentacao.Avalonia.Buttons;
using Solribex.Apresentacao.Avalonia.PopUp.DialogHostComp;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao;
using Solribex.Maquina.Cadastro.ServicoAplicacao;
using Avalonia.Data;
using Avalonia.Media.Immutable;
using Avalonia.Controls.Primitives;
using Solribex;
using Solribex.Mathematics.Model;
using Avalonia.Controls.Documents;
using Avalonia.Layout;

namespace Solribex.Maquina.Controladores.ControladorFertil.Apresentacao;

public partial class ApresentacaoCalibracao : UserControl
{
    private Control CriarConteudoIniciarTeste()
    {
        // The name scope is read once, when the content is built, so the popup must already be
        // registered under its name at that point.
        var escopo = NameScope.GetNameScope(this);

        // Each call returns a new Binding, because one instance is used for each button. If this
        // control has no name scope, Source stays unset and the path resolves against the button's
        // DataContext instead.
        Binding FecharDialogo()
        {
            var binding = new Binding("CloseDialogCommand");
            if (escopo != null)
                binding.Source = escopo.Find("IniciarTestePopup");
            return binding;
        }

        // The title is made of runs: the localized title, then a space, then "!".
        var titulo = new TextBlock
        {
            FontSize = 38,
            FontWeight = FontWeight.SemiBold,
            Foreground = Brushes.White,
            HorizontalAlignment = HorizontalAlignment.Center,
            Margin = new Thickness(0, 0, 0, 24),
            Inlines = new InlineCollection
            {
                new Run(StringsFertil.PopupTesteTitle),
                " ",
                new Run("!")
            }
        };

        var texto1 = new TextBlock
        {
            Text = StringsFertil.PopupIniciarTexto1,
            FontSize = 32,
            Foreground = Brushes.White,
            HorizontalAlignment = HorizontalAlignment.Center,
            Margin = new Thickness(0, 0, 0, 15),
            TextAlignment = TextAlignment.Center,
            TextWrapping = TextWrapping.Wrap
        };

        // Only this opening run of the second text block is bold and takes the cyan resource
        // brush.
        var destaque = new Run(StringsFertil.PopupIniciarTexto2) { FontWeight = FontWeight.Bold };
        // If "VCorCiano" is missing, or is not an IBrush, the run keeps its inherited foreground.
        // texto2 sets no Foreground of its own.
        if (this.TryFindResource("VCorCiano", out var corCiano))
            destaque.Foreground = corCiano as IBrush;

        var texto2 = new TextBlock
        {
            FontSize = 32,
            HorizontalAlignment = HorizontalAlignment.Center,
            Margin = new Thickness(0, 0, 0, 37),
            TextAlignment = TextAlignment.Center,
            TextWrapping = TextWrapping.Wrap,
            Inlines = new InlineCollection
            {
                destaque,
                " ",
                new Run(StringsFertil.PopupIniciarTexto3) { Foreground = Brushes.White }
            }
        };

        var cancelar = new VButton
        {
            VText = StringsFertil.Cancelar,
            Height = 70,
            Margin = new Thickness(0, 0, 32, 0),
            VCornerRadius = new CornerRadius(8),
            VFontSize = 32,
            VNormalBackground = Brushes.White,
            VNormalForeground = Brushes.Black,
            VPressedBackground = new ImmutableSolidColorBrush(0xFF43B6DB),
            VPressedForeground = Brushes.Black,
            VTextHorizontalAlignment = HorizontalAlignment.Center,
            VTextVerticalAlignment = VerticalAlignment.Center,
            Width = 350
        };
        // Cancel does nothing except close the dialog through the bound command.
        cancelar.Bind(Button.CommandProperty, FecharDialogo());

        var calibrar = new VButton
        {
            VText = StringsFertil.PopupTesteCalibrar,
            Height = 70,
            VCornerRadius = new CornerRadius(8),
            VFontSize = 32,
            VNormalBackground = new ImmutableSolidColorBrush(0xFF5DE4FF),
            VNormalForeground = Brushes.Black,
            VPressedBackground = new ImmutableSolidColorBrush(0xFF43B6DB),
            VPressedForeground = Brushes.Black,
            VTextHorizontalAlignment = HorizontalAlignment.Center,
            VTextVerticalAlignment = VerticalAlignment.Center,
            Width = 350
        };
        // Avalonia's Button raises Click before it executes its Command, so the collection handler
        // runs before the dialog is closed.
        calibrar.Click += IniciarColeta_OnClick;
        calibrar.Bind(Button.CommandProperty, FecharDialogo());

        // The row is 350 + 32 + 350 = 732 wide, counting Cancel's right margin. That fits inside
        // the 860-wide border.
        var botoes = new StackPanel
        {
            HorizontalAlignment = HorizontalAlignment.Center,
            Orientation = Orientation.Horizontal,
            Children = { cancelar, calibrar }
        };

        // The fixed 860×313 border sets the dialog's size. The inner stack is centered vertically
        // within that height.
        return new Border
        {
            Background = new ImmutableSolidColorBrush(0xFF101010),
            CornerRadius = new CornerRadius(12),
            Height = 313,
            Width = 860,
            Child = new StackPanel
            {
                VerticalAlignment = VerticalAlignment.Center,
                Children = { titulo, texto1, texto2, botoes }
            }
        };
    }
}
