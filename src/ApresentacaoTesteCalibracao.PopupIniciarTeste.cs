/*
 * Builds, in code, the confirmation popup shown before a calibration test starts: a dark
 * fixed-size card with a title, two centred text blocks and a row of two buttons. Both buttons
 * close the IniciarTestePopup dialog through its CloseDialogCommand. Only the calibrate button
 * also starts calibration, through IniciarTest_OnClick calling the view model's IniciarCalibracao.
 * The accent colour for part of the text is found by resource key with ObterPincel.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Documents;
using Avalonia.Data;
using Avalonia.Interactivity;
using Avalonia.Layout;
using Avalonia.Markup.Xaml;
using Avalonia.Media;
using Avalonia.Media.Immutable;
using Solribex.Apresentacao.Avalonia;
using Solribex.Apresentacao.Avalonia.Buttons;
using Solribex.Apresentacao.Avalonia.PopUp.DialogHostComp;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao.Cadastro;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao;

namespace Solribex.Maquina.Controladores.ControladorFertil.Apresentacao;

public partial class ApresentacaoTesteCalibracao :
    Solribex.Apresentacao.Avalonia.Preview.UserControl<ModeloApresentacaoTesteCalibracao, ModeloControladorFertil, Void>
{
    /// <summary>
    /// Handles the calibrate button's click by closing the dialog first, then starting calibration.
    /// If the DataContext is null or of another type, the dialog still closes but no calibration
    /// starts.
    /// </summary>
    public void IniciarTest_OnClick(object? sender, RoutedEventArgs e)
    {
        IniciarTestePopup.CloseDialogCommand.Execute(null);
        if (DataContext is ModeloApresentacaoTesteCalibracao viewModel)
        {
            viewModel.IniciarCalibracao.Executar();
        }
    }

    private Control CriarConteudoIniciarTeste()
    {
        // The title is built from three runs: the localized title, a space and an exclamation
        // mark.
        var titulo = new TextBlock
        {
            FontSize = 38,
            FontWeight = FontWeight.SemiBold,
            Foreground = Brushes.White,
            HorizontalAlignment = HorizontalAlignment.Center,
            Margin = new Thickness(0, 0, 0, 24),
            Inlines =
            {
                new Run(StringsFertil.PopupTesteTitle),
                " ",
                new Run("!")
            }
        };

        var texto1 = new TextBlock
        {
            FontSize = 32,
            Foreground = Brushes.White,
            HorizontalAlignment = HorizontalAlignment.Center,
            Margin = new Thickness(0, 0, 0, 15),
            Text = StringsFertil.PopupIniciarTexto1,
            TextAlignment = TextAlignment.Center,
            TextWrapping = TextWrapping.Wrap
        };

        // Only the first run takes the accent brush and semibold weight; the second run is set to
        // white on its own.
        var texto2 = new TextBlock
        {
            FontSize = 32,
            HorizontalAlignment = HorizontalAlignment.Center,
            Margin = new Thickness(0, 0, 0, 37),
            TextAlignment = TextAlignment.Center,
            TextWrapping = TextWrapping.Wrap,
            Inlines =
            {
                new Run(StringsFertil.PopupIniciarTexto2)
                {
                    // ObterPincel returns null when the key resolves to nothing or to a non-brush
                    // value, so this run then gets no accent colour of its own.
                    Foreground = ObterPincel(RECURSOCORCIANO),
                    FontWeight = FontWeight.SemiBold
                },
                " ",
                new Run(StringsFertil.PopupIniciarTexto3)
                {
                    Foreground = Brushes.White
                }
            }
        };

        var cancelar = new VButton
        {
            Height = 70,
            Margin = new Thickness(0, 0, 32, 0),
            VCornerRadius = new CornerRadius(8),
            VFontSize = 32,
            VNormalBackground = Brushes.White,
            VNormalForeground = Brushes.Black,
            VPressedBackground = new ImmutableSolidColorBrush(Color.FromUInt32(0xFF43B6DB)),
            VPressedForeground = Brushes.Black,
            VText = StringsFertil.Cancelar,
            VTextHorizontalAlignment = HorizontalAlignment.Center,
            VTextVerticalAlignment = VerticalAlignment.Center,
            Width = 350
        };
        // Source points the binding at the dialog host itself, so the command comes from
        // IniciarTestePopup rather than from the DataContext.
        cancelar.Bind(Button.CommandProperty, new Binding(nameof(DialogHost.CloseDialogCommand)) { Source = IniciarTestePopup });

        var calibrar = new VButton
        {
            Height = 70,
            VCornerRadius = new CornerRadius(8),
            VFontSize = 32,
            VNormalBackground = new ImmutableSolidColorBrush(Color.FromUInt32(0xFF5DE4FF)),
            VNormalForeground = Brushes.Black,
            VPressedBackground = new ImmutableSolidColorBrush(Color.FromUInt32(0xFF43B6DB)),
            VPressedForeground = Brushes.Black,
            VText = StringsFertil.PopupTesteCalibrar,
            VTextHorizontalAlignment = HorizontalAlignment.Center,
            VTextVerticalAlignment = VerticalAlignment.Center,
            Width = 350
        };
        calibrar.Bind(Button.CommandProperty, new Binding(nameof(DialogHost.CloseDialogCommand)) { Source = IniciarTestePopup });
        // This handler adds the calibration start to the close command bound just above.
        calibrar.Click += IniciarTest_OnClick;

        var botoes = new StackPanel
        {
            HorizontalAlignment = HorizontalAlignment.Center,
            Orientation = Orientation.Horizontal,
            Children = { cancelar, calibrar }
        };

        // A fixed 860 by 313 card; the inner stack is centred vertically within that height.
        return new Border
        {
            Background = new ImmutableSolidColorBrush(Color.FromUInt32(0xFF101010)),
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

    /// <summary>
    /// Tries this control's resource lookup first and falls back to the application's resources.
    /// The `as` cast turns a missing key and a non-brush resource into the same null result.
    /// </summary>
    private IBrush? ObterPincel(string chave)
    {
        return (this.TryFindResource(chave, out object? recurso) ? recurso : Application.Current?.FindResource(chave)) as IBrush;
    }
}
