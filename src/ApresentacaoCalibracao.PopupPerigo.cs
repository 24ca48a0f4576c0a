/*
 * Builds the content of the danger warning popup entirely in code and returns it as one bordered
 * control. The layout stacks four parts top to bottom: a header with a warning icon on each side
 * of the title, a subtitle, the warning text and a row of two buttons. Both buttons close the
 * dialog through the `CloseDialogCommand` of `PerigoPopUp`. The start button also opens
 * `IniciarTestePopup` through its click handler.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Documents;
using Avalonia.Data;
using Avalonia.Layout;
using Avalonia.Media;
using Avalonia.Media.Immutable;
using Solribex.Apresentacao.Avalonia;
using Solribex.Apresentacao.Avalonia.Buttons;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao;

namespace Solribex.Maquina.Controladores.ControladorFertil.Apresentacao;

public partial class ApresentacaoCalibracao : UserControl
{
    private Control CriarConteudoPopUpPerigo()
    {
        // Local factory so both header icons share one look and differ only in alignment. The
        // geometry comes from the resource lookup for "Warning"; if that lookup yields no geometry
        // the cast leaves `Data` null.
        PathIcon CriarIconeAviso(HorizontalAlignment alinhamento) => new PathIcon
        {
            Data = (Geometry?)this.FindResource("Warning"),
            Foreground = new ImmutableSolidColorBrush(0xFFFFC140),
            Height = 72,
            HorizontalAlignment = alinhamento,
            VerticalAlignment = VerticalAlignment.Center,
            Width = 64,
        };

        // A Panel lays all its children over the same area, so the fixed 444 width is what places
        // the two icons at the left and right edges, with the title centred between them.
        var cabecalho = new Panel
        {
            Width = 444,
            Margin = new Thickness(0, 0, 0, 24),
        };
        cabecalho.Children.Add(CriarIconeAviso(HorizontalAlignment.Left));
        // The title is built from inlines: the localized title, a space and a separate "!" run.
        cabecalho.Children.Add(new TextBlock
        {
            FontSize = 48,
            FontWeight = FontWeight.Bold,
            Foreground = new ImmutableSolidColorBrush(0xFFFFFFFF),
            VerticalAlignment = VerticalAlignment.Center,
            HorizontalAlignment = HorizontalAlignment.Center,
            Inlines = new InlineCollection
            {
                new Run(StringsFertil.PopupPerigoTitle),
                " ",
                new Run("!"),
            },
        });
        cabecalho.Children.Add(CriarIconeAviso(HorizontalAlignment.Right));

        var subtitulo = new TextBlock
        {
            Margin = new Thickness(0, 0, 0, 24),
            FontSize = 38,
            FontWeight = FontWeight.Bold,
            Foreground = new ImmutableSolidColorBrush(0xFFFFFFFF),
            HorizontalAlignment = HorizontalAlignment.Center,
            Inlines = new InlineCollection
            {
                new Run(StringsFertil.PopupPerigoSubtitulo),
                " ",
                new Run("!"),
            },
        };

        // Bottom-aligned, wrapped and centred body text. Separate runs let the second segment
        // carry its own colour and weight, while the LineBreaks force the third and fourth
        // segments onto their own lines.
        var texto = new TextBlock
        {
            FontSize = 32,
            FontWeight = FontWeight.Normal,
            Foreground = new ImmutableSolidColorBrush(0xFFFFFFFF),
            HorizontalAlignment = HorizontalAlignment.Center,
            Margin = new Thickness(0, 0, 0, 36.5),
            TextAlignment = TextAlignment.Center,
            TextWrapping = TextWrapping.Wrap,
            VerticalAlignment = VerticalAlignment.Bottom,
            Inlines = new InlineCollection
            {
                new Run(StringsFertil.PopUpPerigoTexto1),
                " ",
                new Run(StringsFertil.PopUpPerigoTexto2)
                {
                    Foreground = new ImmutableSolidColorBrush(0xFFFFC140),
                    FontWeight = FontWeight.SemiBold,
                },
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
        // Cancel only closes the dialog, by binding the Command to `CloseDialogCommand` on the
        // `PerigoPopUp` object given as the binding source.
        botaoCancelar.Bind(Button.CommandProperty, new Binding("CloseDialogCommand") { Source = PerigoPopUp });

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
        // Avalonia's Button raises Click before it runs its Command. This handler therefore opens
        // the test popup first, and the binding below then closes this one.
        botaoIniciar.Click += PopUpPerigoIniciar_Click;
        // Same close binding as the cancel button, so pressing either button dismisses this popup.
        botaoIniciar.Bind(Button.CommandProperty, new Binding("CloseDialogCommand") { Source = PerigoPopUp });

        var botoes = new StackPanel
        {
            HorizontalAlignment = HorizontalAlignment.Center,
            Orientation = Orientation.Horizontal,
            Spacing = 32,
        };
        botoes.Children.Add(botaoCancelar);
        botoes.Children.Add(botaoIniciar);

        var conteudo = new StackPanel();
        conteudo.Children.Add(cabecalho);
        conteudo.Children.Add(subtitulo);
        conteudo.Children.Add(texto);
        conteudo.Children.Add(botoes);

        var borda = new Border
        {
            Padding = new Thickness(64, 24, 64, 28.5),
            Background = new ImmutableSolidColorBrush(0xFF6B0F1A),
            CornerRadius = new CornerRadius(12),
            Child = conteudo,
        };
        // An empty binding on DataContext takes the data context from wherever the border ends up
        // placed.
        borda.Bind(DataContextProperty, new Binding());

        return borda;
    }

    /// <summary>
    /// Only opens the start-test dialog. The warning dialog itself is closed by the command bound
    /// to the same button.
    /// </summary>
    private void PopUpPerigoIniciar_Click(object? sender, Avalonia.Interactivity.RoutedEventArgs e)
    {
        // The parameter is null because `OpenDialogCommand` is called here with no argument.
        IniciarTestePopup.OpenDialogCommand.Execute(null);
    }
}
