/*
 * Builds a danger-warning popup as a tree of Avalonia controls in code and returns its outer
 * border. The tree has a header with two alert icons around a title, then a subtitle, a multi-part
 * message and a row of two buttons. Each piece of text comes from StringsFertil, and the alert
 * icon is looked up on the root control. Both buttons are bound to the same close command on the
 * root's PerigoPopUp object. The start button also runs the root's PopUpPerigoIniciar_Click
 * handler.
 */
namespace Solribex.Maquina.Controladores.ControladorFertil.Apresentacao {
    using System;
    using global::Avalonia;
    using global::Avalonia.Controls;
    using global::Avalonia.Controls.Documents;
    using global::Avalonia.Data;
    using global::Avalonia.Interactivity;
    using global::Avalonia.Layout;
    using global::Avalonia.Media;
    using global::Avalonia.Media.Immutable;
    using global::Solribex.Apresentacao.Avalonia.Buttons;
    using global::Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao;
    /// <summary>
    /// UserControl para Solribex.Maquina.Controladores.ControladorFertil.Apresentacao.ApresentacaoTesteCalibracao
    /// </summary>
    public partial class ApresentacaoTesteCalibracao {
        private partial class XamlClosure_13 {

            public static object Build_6(IServiceProvider param) {
                // The root control is taken from the service provider's context once. All resource
                // lookups, the command source and the click handler below go through it.
                ApresentacaoTesteCalibracao root = CreateContext(param).RootObject;

                var border = new Border();
                // A Binding with no path binds the border's DataContext to the data context it is
                // given, so the popup shares that context.
                border.Bind(StyledElement.DataContextProperty, new Binding());
                border.Padding = new Thickness(64d, 24d, 64d, 28.5);
                border.Background = new ImmutableSolidColorBrush(4285206298u);
                border.CornerRadius = new CornerRadius(12d, 12d, 12d, 12d);

                var conteudo = new StackPanel();
                border.Child = conteudo;

                // A Panel lays all its children over the same area. The fixed 444 width lets the
                // left and right alignments push the icons to the edges while the title stays
                // centred between them.
                var cabecalho = new Panel();
                conteudo.Children.Add(cabecalho);
                cabecalho.Width = 444d;
                cabecalho.Margin = new Thickness(0d, 0d, 0d, 24d);

                var iconeEsquerdo = new PathIcon();
                cabecalho.Children.Add(iconeEsquerdo);
                // FindResource returns object. The `as Geometry` cast yields null if the key is
                // missing or holds another type, so the icon is drawn empty instead of the build
                // throwing.
                iconeEsquerdo.Data = root.FindResource("IconeAlerta") as Geometry;
                iconeEsquerdo.Foreground = new ImmutableSolidColorBrush(4294951232u);
                iconeEsquerdo.Height = 72d;
                iconeEsquerdo.HorizontalAlignment = HorizontalAlignment.Left;
                iconeEsquerdo.VerticalAlignment = VerticalAlignment.Center;
                iconeEsquerdo.Width = 64d;

                var titulo = new TextBlock();
                cabecalho.Children.Add(titulo);
                titulo.FontSize = 48d;
                titulo.FontWeight = FontWeight.Bold;
                titulo.Foreground = new ImmutableSolidColorBrush(4294967295u);
                titulo.VerticalAlignment = VerticalAlignment.Center;
                titulo.HorizontalAlignment = HorizontalAlignment.Center;
                // The title is built from a localized run, a literal space and a separate "!" run.
                // The exclamation mark is therefore not part of the translated string.
                titulo.Inlines.Add(new Run { Text = StringsFertil.PopupPerigoTitle });
                titulo.Inlines.Add(" ");
                titulo.Inlines.Add(new Run { Text = "!" });

                var iconeDireito = new PathIcon();
                cabecalho.Children.Add(iconeDireito);
                iconeDireito.Data = root.FindResource("IconeAlerta") as Geometry;
                iconeDireito.Foreground = new ImmutableSolidColorBrush(4294951232u);
                iconeDireito.Height = 72d;
                iconeDireito.HorizontalAlignment = HorizontalAlignment.Right;
                iconeDireito.VerticalAlignment = VerticalAlignment.Center;
                iconeDireito.Width = 64d;

                var subtitulo = new TextBlock();
                conteudo.Children.Add(subtitulo);
                subtitulo.Margin = new Thickness(0d, 0d, 0d, 24d);
                subtitulo.FontSize = 38d;
                subtitulo.FontWeight = FontWeight.Bold;
                subtitulo.Foreground = new ImmutableSolidColorBrush(4294967295u);
                subtitulo.HorizontalAlignment = HorizontalAlignment.Center;
                // The subtitle uses the same run, space and "!" pattern as the title, with its own
                // localized text.
                subtitulo.Inlines.Add(new Run { Text = StringsFertil.PopupPerigoSubtitulo });
                subtitulo.Inlines.Add(" ");
                subtitulo.Inlines.Add(new Run { Text = "!" });

                var texto = new TextBlock();
                conteudo.Children.Add(texto);
                texto.FontSize = 32d;
                texto.FontWeight = FontWeight.Normal;
                texto.Foreground = new ImmutableSolidColorBrush(4294967295u);
                texto.HorizontalAlignment = HorizontalAlignment.Center;
                texto.Margin = new Thickness(0d, 0d, 0d, 36.5);
                texto.TextAlignment = TextAlignment.Center;
                texto.TextWrapping = TextWrapping.Wrap;
                texto.VerticalAlignment = VerticalAlignment.Bottom;
                texto.Inlines.Add(new Run { Text = StringsFertil.PopUpPerigoTexto1 });
                texto.Inlines.Add(" ");
                // This run overrides the block's foreground and weight so only the second part of
                // the first sentence is emphasised. It uses the same brush value as the alert
                // icons.
                texto.Inlines.Add(new Run {
                    Text = StringsFertil.PopUpPerigoTexto2,
                    Foreground = new ImmutableSolidColorBrush(4294951232u),
                    FontWeight = FontWeight.SemiBold
                });
                // Each explicit LineBreak starts the next localized run on a new line. Wrapping
                // still applies inside each line because TextWrapping is set.
                texto.Inlines.Add(new LineBreak());
                texto.Inlines.Add(new Run { Text = StringsFertil.PopUpPerigoTexto3 });
                texto.Inlines.Add(new LineBreak());
                texto.Inlines.Add(new Run { Text = StringsFertil.PopUpPerigoTexto4 });

                var botoes = new StackPanel();
                conteudo.Children.Add(botoes);
                botoes.HorizontalAlignment = HorizontalAlignment.Center;
                botoes.Orientation = Orientation.Horizontal;
                botoes.Spacing = 32d;

                var botaoCancelar = new VButton();
                botoes.Children.Add(botaoCancelar);
                // Setting Source makes "CloseDialogCommand" resolve against root.PerigoPopUp
                // instead of the DataContext. That property is read once, here, when the Binding
                // is created.
                botaoCancelar.Bind(Button.CommandProperty, new Binding("CloseDialogCommand") {
                    Source = root.PerigoPopUp
                });
                botaoCancelar.VText = StringsFertil.PopUpAtencaoVolumeBotaoCancelar;
                botaoCancelar.Height = 70d;
                botaoCancelar.VCornerRadius = new CornerRadius(8d, 8d, 8d, 8d);
                botaoCancelar.VNormalBackground = new ImmutableSolidColorBrush(4293914607u);
                botaoCancelar.VFontSize = 32d;
                botaoCancelar.VNormalForeground = new ImmutableSolidColorBrush(4278190080u);
                botaoCancelar.VPressedBackground = new ImmutableSolidColorBrush(4292664540u);
                botaoCancelar.VPressedForeground = new ImmutableSolidColorBrush(4278190080u);
                botaoCancelar.VTextHorizontalAlignment = HorizontalAlignment.Center;
                botaoCancelar.VTextVerticalAlignment = VerticalAlignment.Center;
                botaoCancelar.Width = 350d;

                var botaoIniciar = new VButton();
                botoes.Children.Add(botaoIniciar);
                // Clicking the start button runs PopUpPerigoIniciar_Click for Bubble and Direct
                // routing. The button is also bound to the same close command as the cancel
                // button, so both paths close the popup.
                botaoIniciar.AddHandler(Button.ClickEvent, root.PopUpPerigoIniciar_Click, RoutingStrategies.Bubble | RoutingStrategies.Direct);
                botaoIniciar.Bind(Button.CommandProperty, new Binding("CloseDialogCommand") {
                    Source = root.PerigoPopUp
                });
                // Both buttons share height, width, corner radius, font size and text alignment.
                // They differ only in text, background brushes and whether the extra click handler
                // is attached.
                botaoIniciar.VText = StringsFertil.Iniciar;
                botaoIniciar.Height = 70d;
                botaoIniciar.VCornerRadius = new CornerRadius(8d, 8d, 8d, 8d);
                botaoIniciar.VNormalBackground = new ImmutableSolidColorBrush(4294951232u);
                botaoIniciar.VFontSize = 32d;
                botaoIniciar.VNormalForeground = new ImmutableSolidColorBrush(4278190080u);
                botaoIniciar.VPressedBackground = new ImmutableSolidColorBrush(4294943745u);
                botaoIniciar.VPressedForeground = new ImmutableSolidColorBrush(4278190080u);
                botaoIniciar.VTextHorizontalAlignment = HorizontalAlignment.Center;
                botaoIniciar.VTextVerticalAlignment = VerticalAlignment.Center;
                botaoIniciar.Width = 350d;

                // The caller receives the border as object. Its DataContext binding and command
                // bindings take effect once it is attached to the visual tree.
                return border;
            }
        }
    }
}
