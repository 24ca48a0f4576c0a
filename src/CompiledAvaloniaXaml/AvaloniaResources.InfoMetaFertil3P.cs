/*
 * Builds the content of an InfoStatusPanel: a panel that shows its title and icon, and holds a
 * two-page Carousel. The first page is a grid with a theoretical and a real dose for three
 * products. The second page has three tank level bars. Every displayed number is a compiled
 * binding that runs from the templated parent's ModeloControlador, through a group object (Doses
 * or Tanques), to one value property. The local functions share one context whose parent stack is
 * pushed and popped in matching pairs around each element. Each function sets
 * ProvideTargetProperty only for the duration of a single ProvideValue call.
 */
#pragma warning disable 1591

using System;
using Avalonia;
using Avalonia.Animation;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Data;
using Avalonia.Data.Converters;
using Avalonia.Data.Core;
using Avalonia.Layout;
using Avalonia.Markup.Xaml.MarkupExtensions;
using Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings;
using Avalonia.Media;
using Avalonia.Media.Immutable;
using Solribex.Apresentacao.Avalonia.Expanders;
using Solribex.Apresentacao.Avalonia.ProgressBars;
using Solribex.Maquina.Controladores.ControladorFertil.Apresentacao.Componentes;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao;

namespace CompiledAvaloniaXaml
{
    public partial class AvaloniaResources
    {
        private partial class XamlClosure_19
        {
            /// <summary>
            /// Returns the fully initialised panel as object. The service provider only feeds
            /// CreateContext, whose context carries the name scope, the parent stack and the
            /// resource lookups used below.
            /// </summary>
            public static object Build_2(IServiceProvider servicos)
            {
                // Every SetValue in this method uses Template priority. In Avalonia that outranks
                // style setters and inherited values, but a local value or an animation on the
                // same property still wins.
                const BindingPriority Modelo = BindingPriority.Template;
                // The local functions below capture this context, so they may only run while the
                // parent stack is in the state each one expects.
                var contexto = CreateContext(servicos);

                // The panel becomes the context's intermediate root and first parent. Each later
                // PushParent must be matched by a PopParent, so that only the panel is left when
                // it is returned.
                var painel = new InfoStatusPanel();
                contexto.IntermediateRoot = painel;
                // This BeginInit pairs with the EndInit just before the return, so the panel
                // finishes initialising only after the whole subtree is attached.
                painel.BeginInit();
                contexto.PushParent(painel);
                // The Name and the name-scope registration use the same string. The PART_ prefix
                // is the convention for template parts that the control looks up by name.
                painel.Name = "PART_Panel";
                contexto.AvaloniaNameScope.Register("PART_Panel", painel);
                painel.SetValue(Layoutable.HorizontalAlignmentProperty, HorizontalAlignment.Left, Modelo);
                // This is assigned as a plain property, not through SetValue, so it carries no
                // binding priority.
                painel.TipoPainel = TipoPainel.Expansivel;
                painel.SetValue(InfoStatusPanel.VBackgroundProperty, new ImmutableSolidColorBrush(0xA6040404), Modelo);
                painel.SetValue(InfoStatusPanel.VBorderBrushProperty, new ImmutableSolidColorBrush(0xFF5DE4FF), Modelo);
                painel.SetValue(InfoStatusPanel.VBorderThicknessProperty, new Thickness(2, 2, 2, 2), Modelo);
                painel.SetValue(InfoStatusPanel.VCornerRadiusProperty, new CornerRadius(16, 16, 16, 16), Modelo);
                // The same "IconeBalde" resource key is resolved separately for the expanded icon
                // here and for the collapsed icon further down. Each lookup passes its own target
                // property to Recurso.
                XamlDynamicSetters.SetVExpandedIcon(painel, Modelo, Recurso("IconeBalde", InfoStatusPanel.VExpandedIconProperty));
                painel.SetValue(InfoStatusPanel.VExpandedIconForegroundProperty, new ImmutableSolidColorBrush(0xFFFFFFFF), Modelo);
                painel.SetValue(InfoStatusPanel.VExpandedIconHeightProperty, 32d, Modelo);
                painel.SetValue(InfoStatusPanel.VExpandedIconVerticalAlignmentProperty, VerticalAlignment.Top, Modelo);
                painel.SetValue(InfoStatusPanel.VExpandedIconWidthProperty, 32d, Modelo);
                painel.SetValue(InfoStatusPanel.VExpandedPaddingProperty, new Thickness(16, 16, 16, 0), Modelo);
                // When expanded, the panel is 420 wide. The collapsed size set below is 120 by
                // 120, with a 48 by 48 icon.
                painel.SetValue(InfoStatusPanel.VExpandedWidthProperty, 420d, Modelo);
                painel.SetValue(InfoStatusPanel.VHeaderExpandedBottomCornerRadiusProperty, new CornerRadius(0, 0, 16, 16), Modelo);
                painel.SetValue(InfoStatusPanel.VHeaderExpandedTopCornerRadiusProperty, new CornerRadius(16, 16, 0, 0), Modelo);
                painel.SetValue(InfoStatusPanel.VHeightProperty, 120d, Modelo);
                XamlDynamicSetters.SetVIcon(painel, Modelo, Recurso("IconeBalde", InfoStatusPanel.VIconProperty));
                painel.SetValue(InfoStatusPanel.VIconForegroundProperty, new ImmutableSolidColorBrush(0xFFFFFFFF), Modelo);
                painel.SetValue(InfoStatusPanel.VIconHeightProperty, 48d, Modelo);
                painel.SetValue(InfoStatusPanel.VIconHorizontalAlignmentProperty, HorizontalAlignment.Center, Modelo);
                painel.SetValue(InfoStatusPanel.VIconVerticalAlignmentProperty, VerticalAlignment.Center, Modelo);
                painel.SetValue(InfoStatusPanel.VIconWidthProperty, 48d, Modelo);
                painel.SetValue(InfoStatusPanel.VTitleFontSizeProperty, 40d, Modelo);
                painel.SetValue(InfoStatusPanel.VTitleFontWeightProperty, FontWeight.Bold, Modelo);
                painel.SetValue(InfoStatusPanel.VTitleForegroundProperty, new ImmutableSolidColorBrush(0xFFFFFFFF), Modelo);
                // The title is a fixed localized string set once, not bound, so it does not follow
                // later culture changes.
                painel.SetValue(InfoStatusPanel.VTitleTextProperty, StringsFertil.Doses, Modelo);
                painel.SetValue(InfoStatusPanel.VTitleVerticalAlignmentProperty, VerticalAlignment.Center, Modelo);
                painel.SetValue(InfoStatusPanel.VWidthProperty, 120d, Modelo);

                // The carousel gets BeginInit before it is added to the panel's Items and pushed
                // as parent. The same order is repeated for every child built below.
                var carrossel = new Carousel();
                carrossel.BeginInit();
                painel.Items.Add(carrossel);
                contexto.PushParent(carrossel);
                carrossel.Name = "PART_Paginas";
                contexto.AvaloniaNameScope.Register("PART_Paginas", carrossel);
                // 5,000,000 ticks of 100 ns each is 0.5 s, so moving between the two pages is a
                // half-second horizontal slide.
                var transicao = new CompositePageTransition();
                transicao.PageTransitions.Add(new PageSlide
                {
                    Orientation = PageSlide.SlideAxis.Horizontal,
                    Duration = TimeSpan.FromTicks(5000000L)
                });
                carrossel.SetValue(Carousel.PageTransitionProperty, transicao, Modelo);

                // First page: the dose grid, built in the order its children are added.
                var grade = new Grid();
                grade.BeginInit();
                carrossel.Items.Add(grade);
                contexto.PushParent(grade);
                grade.SetValue(Layoutable.HorizontalAlignmentProperty, HorizontalAlignment.Center, Modelo);
                // The theoretical value box goes in column 0 and the real value box in column 2,
                // with a 12 px gap between them. Titles span all three columns.
                grade.ColumnDefinitions = new ColumnDefinitions
                {
                    new ColumnDefinition(Auto()),
                    new ColumnDefinition(Pixels(12)),
                    new ColumnDefinition(Auto())
                };
                // There are 14 rows, in three blocks that start at rows 0, 5 and 10. Each block
                // has a title, a 6 px gap, a caption row and a box row. Rows 4 and 9 are the 16 px
                // gaps between blocks. Adding a product means extending this list and every row
                // index passed below.
                grade.RowDefinitions = new RowDefinitions
                {
                    new RowDefinition(Auto()),
                    new RowDefinition(Pixels(6)),
                    new RowDefinition(Auto()),
                    new RowDefinition(Auto()),
                    new RowDefinition(Pixels(16)),
                    new RowDefinition(Auto()),
                    new RowDefinition(Pixels(6)),
                    new RowDefinition(Auto()),
                    new RowDefinition(Auto()),
                    new RowDefinition(Pixels(16)),
                    new RowDefinition(Auto()),
                    new RowDefinition(Pixels(6)),
                    new RowDefinition(Auto()),
                    new RowDefinition(Auto())
                };
                // Worked example for block 0: the title is at row 0 and spans 3 columns, both
                // captions are at row 2, and both boxes are at row 3. The blocks at rows 5 and 10
                // follow the same offsets of +2 and +3.
                Titulo(grade, 0, 3, StringsFertil.Produto1);
                Legenda(grade, 2, 0, StringsFertil.TeoricaKgHa);
                CaixaTeorica(grade, 3, XamlIlHelpers.DoseTeoricaProduto1PropertyInfo());
                Legenda(grade, 2, 2, StringsFertil.Real);
                CaixaReal(grade, 3, XamlIlHelpers.CorDoseRealProduto1PropertyInfo(), XamlIlHelpers.DoseRealProduto1PropertyInfo());
                Titulo(grade, 5, 3, StringsFertil.Produto2);
                Legenda(grade, 7, 0, StringsFertil.TeoricaKgHa);
                CaixaTeorica(grade, 8, XamlIlHelpers.DoseTeoricaProduto2PropertyInfo());
                Legenda(grade, 7, 2, StringsFertil.Real);
                CaixaReal(grade, 8, XamlIlHelpers.CorDoseRealProduto2PropertyInfo(), XamlIlHelpers.DoseRealProduto2PropertyInfo());
                Titulo(grade, 10, 3, StringsFertil.Produto3);
                Legenda(grade, 12, 0, StringsFertil.TeoricaKgHa);
                CaixaTeorica(grade, 13, XamlIlHelpers.DoseTeoricaProduto3PropertyInfo());
                Legenda(grade, 12, 2, StringsFertil.Real);
                CaixaReal(grade, 13, XamlIlHelpers.CorDoseRealProduto3PropertyInfo(), XamlIlHelpers.DoseRealProduto3PropertyInfo());
                // The grid is popped before EndInit so that the carousel is the current parent
                // again before the next page is built.
                contexto.PopParent();
                grade.EndInit();

                // Second page: a single auto-sized column with one title and one level bar for
                // each tank.
                var tanques = new Grid();
                tanques.BeginInit();
                carrossel.Items.Add(tanques);
                contexto.PushParent(tanques);
                tanques.SetValue(Layoutable.HorizontalAlignmentProperty, HorizontalAlignment.Center, Modelo);
                tanques.ColumnDefinitions = new ColumnDefinitions
                {
                    new ColumnDefinition(Auto())
                };
                // There are 11 rows. Titles sit at rows 0, 4 and 8 and bars at rows 2, 6 and 10.
                // The spacer between the first and second blocks is 6 px, while the one between
                // the second and third is 16 px.
                tanques.RowDefinitions = new RowDefinitions
                {
                    new RowDefinition(Auto()),
                    new RowDefinition(Pixels(6)),
                    new RowDefinition(Auto()),
                    new RowDefinition(Pixels(6)),
                    new RowDefinition(Auto()),
                    new RowDefinition(Pixels(6)),
                    new RowDefinition(Auto()),
                    new RowDefinition(Pixels(16)),
                    new RowDefinition(Auto()),
                    new RowDefinition(Pixels(6)),
                    new RowDefinition(Auto())
                };
                // Passing null for colunas leaves ColumnSpan unset, which is enough in this
                // one-column grid.
                Titulo(tanques, 0, null, StringsFertil.TanqueProduto1);
                BarraTanque(tanques, 2, XamlIlHelpers.NivelTanqueProduto1PropertyInfo());
                Titulo(tanques, 4, null, StringsFertil.TanqueProduto2);
                BarraTanque(tanques, 6, XamlIlHelpers.NivelTanqueProduto2PropertyInfo());
                Titulo(tanques, 8, null, StringsFertil.TanqueProduto3);
                BarraTanque(tanques, 10, XamlIlHelpers.NivelTanqueProduto3PropertyInfo());
                contexto.PopParent();
                tanques.EndInit();

                // The stack unwinds in reverse order of nesting: carousel first, then panel. Each
                // element is popped before its own EndInit.
                contexto.PopParent();
                carrossel.EndInit();
                contexto.PopParent();
                painel.EndInit();
                return painel;

                // Auto rows and columns size to their content, so the numeric value 0 is not a
                // length here.
                static GridLength Auto() => new GridLength(0, GridUnitType.Auto);

                // Builds a fixed-size track, used here only for the gap rows and columns.
                static GridLength Pixels(double valor) => new GridLength(valor, GridUnitType.Pixel);

                // Resolves a static resource for one target property. ProvideTargetProperty is set
                // just for this call and then cleared, so a later ProvideValue does not see a
                // stale target.
                object Recurso(string chave, object propriedadeAlvo)
                {
                    var recurso = new StaticResourceExtension(chave);
                    contexto.ProvideTargetProperty = propriedadeAlvo;
                    object valor = recurso.ProvideValue(contexto);
                    contexto.ProvideTargetProperty = null;
                    return valor;
                }

                // Builds the path TemplatedParent → ModeloControlador → grupo → valor. For
                // example, DosesPropertyInfo with DoseTeoricaProduto1 reads
                // ModeloControlador.Doses.DoseTeoricaProduto1. The first step is read as an
                // Avalonia property and the last two through INotifyPropertyChanged, so a change
                // at any link updates the target.
                CompiledBindingExtension Ligacao(IPropertyInfo grupo, IPropertyInfo valor)
                {
                    return new CompiledBindingExtension(new CompiledBindingPathBuilder()
                        .TemplatedParent()
                        .Property(InfoMetaFertil3P.ModeloControladorProperty, PropertyInfoAccessorFactory.CreateAvaloniaPropertyAccessor)
                        .Property(grupo, PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)
                        .Property(valor, PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)
                        .Build());
                }

                // Uses the same set-then-clear pattern around ProvideValue as Recurso. The result
                // is attached with Bind, which is the only call here that does not pass Modelo as
                // a priority.
                void Ligar(AvaloniaObject alvo, AvaloniaProperty propriedade, CompiledBindingExtension ligacao)
                {
                    contexto.ProvideTargetProperty = propriedade;
                    var valor = ligacao.ProvideValue(contexto);
                    contexto.ProvideTargetProperty = null;
                    alvo.Bind(propriedade, valor);
                }

                // Adds a 28 pt semi-bold white title to the given row. ColumnSpan is set only when
                // colunas has a value. It builds no nested elements, so it never touches the
                // parent stack.
                void Titulo(Grid pai, int linha, int? colunas, string texto)
                {
                    var titulo = new TextBlock();
                    titulo.BeginInit();
                    pai.Children.Add(titulo);
                    titulo.SetValue(Grid.RowProperty, linha, Modelo);
                    if (colunas.HasValue)
                        titulo.SetValue(Grid.ColumnSpanProperty, colunas.Value, Modelo);
                    titulo.SetValue(Layoutable.HorizontalAlignmentProperty, HorizontalAlignment.Center, Modelo);
                    titulo.SetValue(Layoutable.VerticalAlignmentProperty, VerticalAlignment.Center, Modelo);
                    titulo.SetValue(TextBlock.FontSizeProperty, 28d, Modelo);
                    titulo.SetValue(TextBlock.FontWeightProperty, FontWeight.SemiBold, Modelo);
                    titulo.SetValue(TextBlock.ForegroundProperty, new ImmutableSolidColorBrush(0xFFFFFFFF), Modelo);
                    titulo.SetValue(TextBlock.TextProperty, texto, Modelo);
                    titulo.EndInit();
                }

                // Adds a 24 pt white caption at the given row and column. Like Titulo, it leaves
                // the parent stack unchanged.
                void Legenda(Grid pai, int linha, int coluna, string texto)
                {
                    var legenda = new TextBlock();
                    legenda.BeginInit();
                    pai.Children.Add(legenda);
                    legenda.SetValue(Grid.RowProperty, linha, Modelo);
                    legenda.SetValue(Grid.ColumnProperty, coluna, Modelo);
                    legenda.SetValue(Layoutable.HorizontalAlignmentProperty, HorizontalAlignment.Center, Modelo);
                    legenda.SetValue(TextBlock.FontSizeProperty, 24d, Modelo);
                    legenda.SetValue(TextBlock.FontWeightProperty, FontWeight.Medium, Modelo);
                    legenda.SetValue(TextBlock.ForegroundProperty, new ImmutableSolidColorBrush(0xFFFFFFFF), Modelo);
                    legenda.SetValue(TextBlock.TextProperty, texto, Modelo);
                    legenda.EndInit();
                }

                // Adds a 170 by 40 Border and leaves it pushed and still initialising. Each caller
                // must fill it, then call PopParent and EndInit on it, as CaixaTeorica and
                // CaixaReal do.
                Border NovaCaixa(Grid pai, int linha, int coluna)
                {
                    var caixa = new Border();
                    caixa.BeginInit();
                    pai.Children.Add(caixa);
                    contexto.PushParent(caixa);
                    caixa.SetValue(Grid.RowProperty, linha, Modelo);
                    caixa.SetValue(Grid.ColumnProperty, coluna, Modelo);
                    caixa.SetValue(Layoutable.WidthProperty, 170d, Modelo);
                    caixa.SetValue(Layoutable.HeightProperty, 40d, Modelo);
                    return caixa;
                }

                // Makes the text the border's only child and binds its Text to a dose under the
                // Doses group. With the "{0:F2}" format, a value of 12.345 is shown with two
                // decimals as 12.35 (the decimal separator depends on the culture). The text
                // colour is fixed per caller.
                void TextoValor(Border caixa, uint cor, IPropertyInfo dose)
                {
                    var texto = new TextBlock();
                    texto.BeginInit();
                    caixa.Child = texto;
                    contexto.PushParent(texto);
                    texto.SetValue(Layoutable.HorizontalAlignmentProperty, HorizontalAlignment.Center, Modelo);
                    texto.SetValue(Layoutable.VerticalAlignmentProperty, VerticalAlignment.Center, Modelo);
                    texto.SetValue(TextBlock.FontSizeProperty, 28d, Modelo);
                    texto.SetValue(TextBlock.FontWeightProperty, FontWeight.SemiBold, Modelo);
                    texto.SetValue(TextBlock.ForegroundProperty, new ImmutableSolidColorBrush(cor), Modelo);
                    var ligacao = Ligacao(XamlIlHelpers.DosesPropertyInfo(), dose);
                    ligacao.StringFormat = "{0:F2}";
                    Ligar(texto, TextBlock.TextProperty, ligacao);
                    contexto.PopParent();
                    texto.EndInit();
                }

                // The theoretical box uses fixed brushes in column 0, and its value text is white.
                void CaixaTeorica(Grid pai, int linha, IPropertyInfo dose)
                {
                    var caixa = NovaCaixa(pai, linha, 0);
                    caixa.SetValue(Border.BackgroundProperty, new ImmutableSolidColorBrush(0x1A9DFDFF), Modelo);
                    caixa.SetValue(Border.BorderBrushProperty, new ImmutableSolidColorBrush(0xFF5DE4FF), Modelo);
                    caixa.SetValue(Border.BorderThicknessProperty, new Thickness(4, 4, 4, 4), Modelo);
                    caixa.SetValue(Border.CornerRadiusProperty, new CornerRadius(8, 8, 8, 8), Modelo);
                    TextoValor(caixa, 0xFFFFFFFF, dose);
                    contexto.PopParent();
                    caixa.EndInit();
                }

                // The real box goes in column 2. Its background is bound to the dose's colour
                // property and passed through the "ConvertFloatToColor" converter resource, and
                // its value text is black.
                void CaixaReal(Grid pai, int linha, IPropertyInfo cor, IPropertyInfo dose)
                {
                    var caixa = NovaCaixa(pai, linha, 2);
                    var fundo = Ligacao(XamlIlHelpers.DosesPropertyInfo(), cor);
                    // The binding is pushed as parent only while the converter resource is
                    // resolved, with the converter property as target. It is popped before it is
                    // applied to the box.
                    contexto.PushParent(fundo);
                    fundo.Converter = (IValueConverter)Recurso("ConvertFloatToColor", XamlIlHelpers.CompiledBindingConverterPropertyInfo());
                    contexto.PopParent();
                    Ligar(caixa, Border.BackgroundProperty, fundo);
                    caixa.SetValue(Border.CornerRadiusProperty, new CornerRadius(8, 8, 8, 8), Modelo);
                    TextoValor(caixa, 0xFF000000, dose);
                    contexto.PopParent();
                    caixa.EndInit();
                }

                // Adds a 330 by 40 bar on a fixed 0 to 100 range, with progress text shown. Its
                // Value is bound to the tank level under the Tanques group, so a level outside 0
                // to 100 is left to RangeBase to handle.
                void BarraTanque(Grid pai, int linha, IPropertyInfo nivel)
                {
                    var barra = new VProgressBar();
                    barra.BeginInit();
                    pai.Children.Add(barra);
                    contexto.PushParent(barra);
                    barra.SetValue(Grid.RowProperty, linha, Modelo);
                    barra.SetValue(Layoutable.WidthProperty, 330d, Modelo);
                    barra.SetValue(Layoutable.HeightProperty, 40d, Modelo);
                    barra.SetValue(TemplatedControl.BackgroundProperty, new ImmutableSolidColorBrush(0xFF66A6E0), Modelo);
                    barra.SetValue(TemplatedControl.BorderBrushProperty, new ImmutableSolidColorBrush(0xFF66A6E0), Modelo);
                    barra.SetValue(TemplatedControl.BorderThicknessProperty, new Thickness(2, 2, 2, 2), Modelo);
                    barra.SetValue(TemplatedControl.CornerRadiusProperty, new CornerRadius(8, 8, 8, 8), Modelo);
                    barra.SetValue(TemplatedControl.FontSizeProperty, 28d, Modelo);
                    barra.SetValue(TemplatedControl.FontWeightProperty, FontWeight.SemiBold, Modelo);
                    barra.SetValue(TemplatedControl.ForegroundProperty, new ImmutableSolidColorBrush(0xFF66A6E0), Modelo);
                    barra.SetValue(RangeBase.MaximumProperty, 100d, Modelo);
                    barra.SetValue(RangeBase.MinimumProperty, 0d, Modelo);
                    barra.SetValue(VProgressBar.ShowProgressTextProperty, true, Modelo);
                    barra.SetValue(VProgressBar.VTextForegroundProperty, new ImmutableSolidColorBrush(0xFF000000), Modelo);
                    Ligar(barra, RangeBase.ValueProperty, Ligacao(XamlIlHelpers.TanquesPropertyInfo(), nivel));
                    contexto.PopParent();
                    barra.EndInit();
                }
            }
        }
    }
}
#pragma warning restore 1591
