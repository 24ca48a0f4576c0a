/*
 * Builds the content of a "collection finished" popup for the calibration screen and handles its
 * close button. The popup is a dark rounded panel holding a title, two centred wrapped texts and a
 * cyan close button. Pressing the button runs the `CloseDialogCommand` bound from
 * `ColetaFinalizada`, and the Click handler replaces the main area's content with a product
 * information view chosen by the active calibration item.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Documents;
using Avalonia.Data;
using Avalonia.Interactivity;
using Avalonia.Layout;
using Avalonia.Media;
using Avalonia.Media.Immutable;
using Solribex.Apresentacao.Avalonia.Buttons;
using Solribex.Maquina.Apresentacao.ModeloApresentacao.Indicacoes;
using static Solribex.Maquina.Apresentacao.ModeloApresentacao.Indicacoes.Terminal;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao;

namespace Solribex.Maquina.Controladores.ControladorFertil.Apresentacao;

public partial class ApresentacaoCalibracao : UserControl
{
  public ApresentacaoCalibracao()
  {
    InitializeComponent();
  }

  #region Conteudo

  /// <summary>
  /// Returns a fixed 860x370 border whose vertical stack is centred; callers place it wherever the
  /// popup is shown.
  /// </summary>
  private Border CriarConteudoColetaFinalizada()
  {
    var titulo = new TextBlock
    {
      FontSize = 38d,
      FontWeight = FontWeight.SemiBold,
      Foreground = new ImmutableSolidColorBrush(Color.FromUInt32(0xFFFFFFFF)),
      HorizontalAlignment = HorizontalAlignment.Center,
      Margin = new Thickness(0d, 0d, 0d, 24d)
    };
    // The title is assembled from three inlines in order (localized title, a space, "!") so the
    // exclamation mark follows the text with one space.
    titulo.Inlines!.Add(new Run(StringsFertil.PopupColetaFinalizadaTitulo));
    titulo.Inlines.Add(" ");
    titulo.Inlines.Add(new Run("!"));

    var texto1 = new TextBlock
    {
      Text = StringsFertil.PopupColetaFinalizadaTexto1,
      Foreground = this.FindResource("VCorCiano") as IBrush,
      HorizontalAlignment = HorizontalAlignment.Center,
      Margin = new Thickness(0d, 0d, 0d, 15d),
      FontSize = 32d,
      FontWeight = FontWeight.Bold,
      TextAlignment = TextAlignment.Center,
      TextWrapping = TextWrapping.Wrap
    };

    var texto2 = new TextBlock
    {
      Text = StringsFertil.PopupColetaFinalizadaTexto2,
      FontSize = 32d,
      Foreground = new ImmutableSolidColorBrush(Color.FromUInt32(0xFFFFFFFF)),
      HorizontalAlignment = HorizontalAlignment.Center,
      Margin = new Thickness(0d, 0d, 0d, 37d),
      TextAlignment = TextAlignment.Center,
      TextWrapping = TextWrapping.Wrap
    };

    var botaoFechar = new VButton
    {
      VText = StringsFertil.Fechar,
      VNormalBackground = this.FindResource("VCorCiano") as IBrush,
      VNormalForeground = new ImmutableSolidColorBrush(Color.FromUInt32(0xFF000000)),
      VPressedBackground = this.FindResource("VCorCianoEscuro") as IBrush,
      VPressedForeground = new ImmutableSolidColorBrush(Color.FromUInt32(0xFF000000)),
      VTextHorizontalAlignment = HorizontalAlignment.Center,
      VTextVerticalAlignment = VerticalAlignment.Center,
      Margin = new Thickness(0d, 0d, 0d, 37d),
      VCornerRadius = new CornerRadius(8d),
      VFontSize = 32d,
      Height = 70d,
      Width = 350d
    };
    // Both a Click handler and a command binding are attached: the binding closes the dialog
    // through `ColetaFinalizada`, while the handler swaps the main view.
    botaoFechar.Click += ColetaFinalizadaFechar_Click;
    botaoFechar.Bind(Button.CommandProperty, new Binding("CloseDialogCommand") { Source = ColetaFinalizada });

    var painel = new StackPanel
    {
      VerticalAlignment = VerticalAlignment.Center
    };
    // Children are added in display order, top to bottom.
    painel.Children.Add(titulo);
    painel.Children.Add(texto1);
    painel.Children.Add(texto2);
    painel.Children.Add(botaoFechar);

    return new Border
    {
      Background = new ImmutableSolidColorBrush(Color.FromUInt32(0xFF101010)),
      CornerRadius = new CornerRadius(12d),
      Height = 370d,
      Width = 860d,
      Child = painel
    };
  }

  #endregion

  #region Eventos

  #region Fechar

  private void ColetaFinalizadaFechar_Click(object? sender, RoutedEventArgs e)
  {
    // `Ativo` equal to -1 means no active item, so the parameterless view is shown; any other
    // value, for example 3, opens `ApresentacaoInformacoesProduto(3)`.
    var item = Descarregada().CalibracaoCialde.Ativo;
    if (item == -1)
    {
      MainView.MainView.AreaPrincipal.Child = new ApresentacaoInformacoesProduto();
      // Returning here keeps the indexed constructor from also running with -1.
      return;
    }

    MainView.MainView.AreaPrincipal.Child = new ApresentacaoInformacoesProduto(item);
  }

  #endregion

    #endregion
}
