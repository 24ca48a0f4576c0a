/*
 * Builds the visual tree for a sliding status panel that shows data for two fertilizer products
 * across three carousel pages: doses, sensors and levels. Build_2 creates the InfoStatusPanel and
 * its Carousel and registers both by name in the scope taken from the service provider. It then
 * fills each page by calling local helpers once per product, passing that product's property
 * accessors. Most values are applied through Definir at template priority. Each compiled binding
 * path is built by Ligacao, starting from the templated parent's ModeloControlador property. The
 * sensor page passes function pointers to Build_3 through Build_6, so its item panels and item
 * templates are built lazily.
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
using Avalonia.Markup.Xaml.Templates;
using Avalonia.Markup.Xaml.XamlIl.Runtime;
using Avalonia.Media;
using Avalonia.Media.Immutable;
using Solribex.Apresentacao.Avalonia.Expanders;
using Solribex.Apresentacao.Avalonia.ProgressBars;
using Solribex.Maquina.Cadastro.ServicoAplicacao.DominioControlador.ModuloFertil.Sensores;
using Solribex.Maquina.Controladores.ControladorFertil.Apresentacao.Componentes;
using Solribex.Maquina.Controladores.ControladorFertil.Apresentacao.Converters;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao;

namespace CompiledAvaloniaXaml
{
    public partial class AvaloniaResources
    {
        private partial class XamlClosure_17
        {
            public static unsafe object Build_2(IServiceProvider servicos)
            {
                // The null-forgiving cast assumes the provider supplies an INameScope. Every
                // Register call below depends on it, so a missing scope fails at the first
                // Register call.
                var escopo = (INameScope)servicos.GetService(typeof(INameScope))!;

                var painel = new InfoStatusPanel();
                painel.Name = "PART_Panel";
                escopo.Register("PART_Panel", painel);
                Definir(painel, Layoutable.HorizontalAlignmentProperty, HorizontalAlignment.Left);
                // Assigned directly rather than through Definir, so this value is not stored at
                // template priority like its neighbours.
                painel.TipoPainel = TipoPainel.Deslizante;
                // ImmutableSolidColorBrush takes a packed 32-bit ARGB value. The same packed
                // values recur throughout, so matching elements share a colour.
                Definir(painel, InfoStatusPanel.VBackgroundProperty, new ImmutableSolidColorBrush(2785281028u));
                Definir(painel, InfoStatusPanel.VBorderBrushProperty, new ImmutableSolidColorBrush(4284343551u));
                Definir(painel, InfoStatusPanel.VBorderThicknessProperty, new Thickness(2, 2, 2, 2));
                Definir(painel, InfoStatusPanel.VCornerRadiusProperty, new CornerRadius(16, 16, 16, 16));
                // ProvideValue resolves the IconeBalde resource through the service provider. The
                // icon property set further down resolves the same key with its own call.
                Definir(painel, InfoStatusPanel.VExpandedIconProperty, new StaticResourceExtension("IconeBalde").ProvideValue(servicos));
                Definir(painel, InfoStatusPanel.VExpandedIconForegroundProperty, new ImmutableSolidColorBrush(4294967295u));
                // The VExpanded properties hold the expanded layout (width 420, 32 by 32 icon).
                // The plain V properties hold the compact 120 by 120 layout with a 48 by 48 icon.
                Definir(painel, InfoStatusPanel.VExpandedIconHeightProperty, 32d);
                Definir(painel, InfoStatusPanel.VExpandedIconVerticalAlignmentProperty, VerticalAlignment.Top);
                Definir(painel, InfoStatusPanel.VExpandedIconWidthProperty, 32d);
                Definir(painel, InfoStatusPanel.VExpandedPaddingProperty, new Thickness(16, 16, 16, 0));
                Definir(painel, InfoStatusPanel.VExpandedWidthProperty, 420d);
                Definir(painel, InfoStatusPanel.VHeaderExpandedBottomCornerRadiusProperty, new CornerRadius(0, 0, 16, 16));
                Definir(painel, InfoStatusPanel.VHeaderExpandedTopCornerRadiusProperty, new CornerRadius(16, 16, 0, 0));
                Definir(painel, InfoStatusPanel.VHeightProperty, 120d);
                Definir(painel, InfoStatusPanel.VIconProperty, new StaticResourceExtension("IconeBalde").ProvideValue(servicos));
                Definir(painel, InfoStatusPanel.VIconForegroundProperty, new ImmutableSolidColorBrush(4294967295u));
                Definir(painel, InfoStatusPanel.VIconHeightProperty, 48d);
                Definir(painel, InfoStatusPanel.VIconHorizontalAlignmentProperty, HorizontalAlignment.Center);
                Definir(painel, InfoStatusPanel.VIconVerticalAlignmentProperty, VerticalAlignment.Center);
                Definir(painel, InfoStatusPanel.VIconWidthProperty, 48d);
                Definir(painel, InfoStatusPanel.VTitleFontSizeProperty, 40d);
                Definir(painel, InfoStatusPanel.VTitleFontWeightProperty, FontWeight.Bold);
                Definir(painel, InfoStatusPanel.VTitleForegroundProperty, new ImmutableSolidColorBrush(4294967295u));
                // The title is read once from StringsFertil.DosesKgHa when the tree is built. It
                // is a plain value, not a binding, so it is not refreshed afterwards.
                Definir(painel, InfoStatusPanel.VTitleTextProperty, StringsFertil.DosesKgHa);
                Definir(painel, InfoStatusPanel.VTitleVerticalAlignmentProperty, VerticalAlignment.Center);
                Definir(painel, InfoStatusPanel.VWidthProperty, 120d);

                var carrossel = new Carousel();
                painel.Items.Add(carrossel);
                carrossel.Name = "PART_Paginas";
                escopo.Register("PART_Paginas", carrossel);
                // A composite transition holding a single horizontal slide. 5,000,000 ticks at
                // 10,000,000 ticks per second gives a half-second slide between pages.
                var transicao = new CompositePageTransition();
                transicao.PageTransitions.Add(new PageSlide
                {
                    Orientation = PageSlide.SlideAxis.Horizontal,
                    Duration = TimeSpan.FromTicks(5000000),
                });
                Definir(carrossel, Carousel.PageTransitionProperty, transicao);

                // The order of the carrossel.Items.Add calls fixes the page indexes: doses is 0,
                // sensors is 1 and levels is 2.
                var paginaDoses = new StackPanel();
                carrossel.Items.Add(paginaDoses);
                Definir(paginaDoses, StackPanel.SpacingProperty, 20d);
                Definir(paginaDoses, Layoutable.MarginProperty, new Thickness(10, 0, 10, 0));
                // Each CriarDose call receives the accessors of one product. The two grids
                // therefore differ only in which properties under Fertilizantes and Doses they
                // read.
                paginaDoses.Children.Add(CriarDose(servicos,
                    XamlIlHelpers.NomePrimeiroProperty(),
                    XamlIlHelpers.CorPrimeiroProperty(),
                    XamlIlHelpers.DosePrimeiroProperty(),
                    XamlIlHelpers.UnidadePrimeiroProperty()));
                paginaDoses.Children.Add(CriarDose(servicos,
                    XamlIlHelpers.NomeSegundoProperty(),
                    XamlIlHelpers.CorSegundoProperty(),
                    XamlIlHelpers.DoseSegundoProperty(),
                    XamlIlHelpers.UnidadeSegundoProperty()));

                var paginaSensores = new StackPanel();
                carrossel.Items.Add(paginaSensores);
                Definir(paginaSensores, Layoutable.MarginProperty, new Thickness(10, 0, 10, 0));
                // The two calls differ in top margin (0 versus 20), which separates the second
                // block. They also differ in their Build_ pair. The function pointers are cast to
                // nint because DeferredTransformationFactoryV3 takes them in that form.
                AdicionarSensores(paginaSensores, servicos, XamlIlHelpers.NomePrimeiroProperty(), new Thickness(0, 0, 0, 5),
                    (nint)(delegate*<IServiceProvider, object>)&Build_3,
                    (nint)(delegate*<IServiceProvider, object>)&Build_4);
                AdicionarSensores(paginaSensores, servicos, XamlIlHelpers.NomeSegundoProperty(), new Thickness(0, 20, 0, 5),
                    (nint)(delegate*<IServiceProvider, object>)&Build_5,
                    (nint)(delegate*<IServiceProvider, object>)&Build_6);

                // Eleven rows alternate Auto and zero height. AdicionarNivel places the first
                // product's title and bar in rows 0 and 2, and the second product's in rows 4 and
                // 6.
                var paginaNiveis = new Grid
                {
                    RowDefinitions = new RowDefinitions("Auto,0,Auto,0,Auto,0,Auto,0,Auto,0,Auto"),
                };
                carrossel.Items.Add(paginaNiveis);
                Definir(paginaNiveis, Layoutable.MarginProperty, new Thickness(10, 0, 10, 0));
                AdicionarNivel(paginaNiveis, XamlIlHelpers.NomePrimeiroProperty(), 0, new Thickness(0, 0, 0, 5), 2,
                    XamlIlHelpers.NivelPrimeiroProperty(), XamlIlHelpers.TotalPrimeiroProperty());
                AdicionarNivel(paginaNiveis, XamlIlHelpers.NomeSegundoProperty(), 4, new Thickness(0, 20, 0, 5), 6,
                    XamlIlHelpers.NivelSegundoProperty(), XamlIlHelpers.TotalSegundoProperty());

                // The local functions below are static, so they capture nothing, and the service
                // provider is passed to them explicitly.
                return painel;

                // BindingPriority.Template ranks below LocalValue and StyleTrigger but above
                // Style. A value set in code or by a style trigger overrides these, while ordinary
                // styles do not.
                static void Definir(AvaloniaObject alvo, AvaloniaProperty propriedade, object? valor) =>
                    alvo.SetValue(propriedade, valor, BindingPriority.Template);

                // The path is TemplatedParent, then ModeloControlador read as an Avalonia
                // property, then each step read through INotifyPropertyChanged. For example,
                // Ligacao(Doses, DosePrimeiro) binds to
                // TemplatedParent.ModeloControlador.Doses.DosePrimeiro. Called with no steps, it
                // would bind to ModeloControlador itself.
                static CompiledBindingExtension Ligacao(params IPropertyInfo[] passos)
                {
                    var caminho = new CompiledBindingPathBuilder()
                        .TemplatedParent()
                        .Property(InfoDoseFertil2P.ModeloControladorProperty, PropertyInfoAccessorFactory.CreateAvaloniaPropertyAccessor);
                    foreach (var passo in passos)
                        caminho = caminho.Property(passo, PropertyInfoAccessorFactory.CreateInpcPropertyAccessor);
                    // Each call returns a fresh extension, so callers can set Converter or
                    // StringFormat on it without affecting other bindings.
                    return new CompiledBindingExtension(caminho.Build());
                }

                // Builds a 2 by 2 grid. The product name sits in row 0, column 0. The coloured
                // dose box is in row 1, column 0, and the unit box is in row 1, column 1. With
                // "*,Auto", the unit column takes its 80 width plus the 5 left margin, and the
                // dose box fills the rest.
                static Grid CriarDose(IServiceProvider servicos, IPropertyInfo nome, IPropertyInfo cor, IPropertyInfo dose, IPropertyInfo unidade)
                {
                    var grade = new Grid
                    {
                        ColumnDefinitions = new ColumnDefinitions("*,Auto"),
                        RowDefinitions = new RowDefinitions("Auto,*"),
                    };
                    Definir(grade, Grid.ColumnSpacingProperty, 10d);

                    var titulo = new TextBlock();
                    grade.Children.Add(titulo);
                    Definir(titulo, Grid.ColumnProperty, 0);
                    Definir(titulo, Grid.RowProperty, 0);
                    Definir(titulo, TextBlock.FontSizeProperty, 28d);
                    Definir(titulo, Layoutable.HorizontalAlignmentProperty, HorizontalAlignment.Left);
                    Definir(titulo, Layoutable.MarginProperty, new Thickness(0, 0, 0, 5));
                    Definir(titulo, TextBlock.TextTrimmingProperty, TextTrimming.CharacterEllipsis);
                    // MaxWidth 220 combined with CharacterEllipsis cuts a long product name with
                    // an ellipsis instead of letting it widen the star column.
                    Definir(titulo, Layoutable.MaxWidthProperty, 220d);
                    Definir(titulo, TextBlock.FontWeightProperty, FontWeight.Bold);
                    Definir(titulo, TextBlock.ForegroundProperty, new ImmutableSolidColorBrush(4294967295u));
                    titulo.Bind(TextBlock.TextProperty, Ligacao(XamlIlHelpers.FertilizantesProperty(), nome));

                    var fundo = new Border();
                    grade.Children.Add(fundo);
                    Definir(fundo, Grid.ColumnProperty, 0);
                    Definir(fundo, Grid.RowProperty, 1);
                    Definir(fundo, Layoutable.HeightProperty, 70d);
                    // The box colour comes from a value under Doses, passed through the
                    // ConvertFloatToColor resource. The as cast yields null if that resource is
                    // not an IValueConverter, which leaves the binding with no converter.
                    var corFundo = Ligacao(XamlIlHelpers.DosesProperty(), cor);
                    corFundo.Converter = new StaticResourceExtension("ConvertFloatToColor").ProvideValue(servicos) as IValueConverter;
                    fundo.Bind(Border.BackgroundProperty, corFundo);
                    Definir(fundo, Border.CornerRadiusProperty, new CornerRadius(8, 8, 8, 8));

                    var valor = new TextBlock();
                    fundo.Child = valor;
                    Definir(valor, Layoutable.HorizontalAlignmentProperty, HorizontalAlignment.Center);
                    Definir(valor, Layoutable.VerticalAlignmentProperty, VerticalAlignment.Center);
                    Definir(valor, TextBlock.FontSizeProperty, 56d);
                    Definir(valor, TextBlock.FontWeightProperty, FontWeight.ExtraBold);
                    Definir(valor, TextBlock.ForegroundProperty, new ImmutableSolidColorBrush(4278190080u));
                    var textoValor = Ligacao(XamlIlHelpers.DosesProperty(), dose);
                    // F2 always shows two decimals. For example, 12.5 becomes "12.50" and 3
                    // becomes "3.00", using the current culture's decimal separator.
                    textoValor.StringFormat = "{0:F2}";
                    valor.Bind(TextBlock.TextProperty, textoValor);

                    // The Viewbox scales the 28-point unit text to fit its fixed 80 by 35 area, so
                    // longer unit text shrinks instead of clipping.
                    var caixaUnidade = new Viewbox();
                    grade.Children.Add(caixaUnidade);
                    Definir(caixaUnidade, Grid.ColumnProperty, 1);
                    Definir(caixaUnidade, Grid.RowProperty, 1);
                    Definir(caixaUnidade, Layoutable.WidthProperty, 80d);
                    Definir(caixaUnidade, Layoutable.MarginProperty, new Thickness(5, 0, 0, 0));
                    Definir(caixaUnidade, Layoutable.HeightProperty, 35d);
                    Definir(caixaUnidade, Layoutable.HorizontalAlignmentProperty, HorizontalAlignment.Center);
                    Definir(caixaUnidade, Layoutable.VerticalAlignmentProperty, VerticalAlignment.Bottom);

                    var textoUnidade = new TextBlock();
                    caixaUnidade.Child = textoUnidade;
                    Definir(textoUnidade, TextBlock.TextAlignmentProperty, TextAlignment.Center);
                    Definir(textoUnidade, TextBlock.FontSizeProperty, 28d);
                    Definir(textoUnidade, TextBlock.FontWeightProperty, FontWeight.SemiBold);
                    Definir(textoUnidade, TextBlock.ForegroundProperty, new ImmutableSolidColorBrush(4284343551u));
                    var ligacaoUnidade = Ligacao(XamlIlHelpers.DosesProperty(), unidade);
                    ligacaoUnidade.StringFormat = "{0:F2}";
                    // This binding sets both the F2 format and the TrimDecimalZeros converter, so
                    // the text shown is the result of both.
                    ligacaoUnidade.Converter = ConvertersFertil.TrimDecimalZeros;
                    textoUnidade.Bind(TextBlock.TextProperty, ligacaoUnidade);

                    return grade;
                }

                // Adds a name title plus a rounded frame holding an ItemsControl. The nome
                // accessor feeds only the title. The item list is read from
                // ModeloControlador.Sensores, and painelItens and modeloItem are function pointers
                // that build the items panel and the item view.
                static void AdicionarSensores(StackPanel pagina, IServiceProvider servicos, IPropertyInfo nome, Thickness margem, nint painelItens, nint modeloItem)
                {
                    var titulo = new TextBlock();
                    pagina.Children.Add(titulo);
                    Definir(titulo, Grid.RowProperty, 0);
                    Definir(titulo, Layoutable.MarginProperty, margem);
                    Definir(titulo, Layoutable.HorizontalAlignmentProperty, HorizontalAlignment.Left);
                    Definir(titulo, Layoutable.VerticalAlignmentProperty, VerticalAlignment.Center);
                    Definir(titulo, TextBlock.FontSizeProperty, 28d);
                    Definir(titulo, TextBlock.FontWeightProperty, FontWeight.Bold);
                    Definir(titulo, TextBlock.ForegroundProperty, new ImmutableSolidColorBrush(4294967295u));
                    Definir(titulo, TextBlock.TextTrimmingProperty, TextTrimming.CharacterEllipsis);
                    Definir(titulo, Layoutable.MaxWidthProperty, 320d);
                    titulo.Bind(TextBlock.TextProperty, Ligacao(XamlIlHelpers.FertilizantesProperty(), nome));

                    var moldura = new Border();
                    pagina.Children.Add(moldura);
                    Definir(moldura, Layoutable.HeightProperty, 60d);
                    // Clipping together with the 8-point corner radius keeps item content inside
                    // the 60-high rounded frame.
                    Definir(moldura, Border.ClipToBoundsProperty, true);
                    Definir(moldura, Border.CornerRadiusProperty, new CornerRadius(8, 8, 8, 8));

                    var sensores = new ItemsControl();
                    moldura.Child = sensores;
                    Definir(sensores, Layoutable.HorizontalAlignmentProperty, HorizontalAlignment.Stretch);
                    var itens = Ligacao(XamlIlHelpers.SensoresProperty());
                    // The Sensores list passes through MaxThreeItems before it becomes the items
                    // source.
                    itens.Converter = ConvertersFertil.MaxThreeItems;
                    sensores.Bind(ItemsControl.ItemsSourceProperty, itens);
                    // DeferredTransformationFactoryV3 wraps the pointer so the Build_ method runs
                    // with the same service provider each time the template is instantiated,
                    // rather than once here.
                    Definir(sensores, ItemsControl.ItemsPanelProperty, new ItemsPanelTemplate
                    {
                        Content = XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<Control>(painelItens, servicos),
                    });
                    Definir(sensores, ItemsControl.ItemTemplateProperty, new DataTemplate
                    {
                        DataType = typeof(SensoresFertil),
                        Content = XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<Control>(modeloItem, servicos),
                    });
                }

                // Adds one product's title at linhaTitulo and its progress bar at linhaBarra, both
                // in the shared grid. The bar value is a percentage computed from the product's
                // level and its total.
                static void AdicionarNivel(Grid grade, IPropertyInfo nome, int linhaTitulo, Thickness margem, int linhaBarra, IPropertyInfo nivel, IPropertyInfo total)
                {
                    var titulo = new TextBlock();
                    grade.Children.Add(titulo);
                    Definir(titulo, Grid.RowProperty, linhaTitulo);
                    Definir(titulo, Layoutable.HorizontalAlignmentProperty, HorizontalAlignment.Left);
                    Definir(titulo, Layoutable.VerticalAlignmentProperty, VerticalAlignment.Center);
                    Definir(titulo, Layoutable.MarginProperty, margem);
                    Definir(titulo, TextBlock.FontSizeProperty, 28d);
                    Definir(titulo, TextBlock.FontWeightProperty, FontWeight.Bold);
                    Definir(titulo, TextBlock.ForegroundProperty, new ImmutableSolidColorBrush(4294967295u));
                    Definir(titulo, TextBlock.TextTrimmingProperty, TextTrimming.CharacterEllipsis);
                    Definir(titulo, Layoutable.MaxWidthProperty, 320d);
                    titulo.Bind(TextBlock.TextProperty, Ligacao(XamlIlHelpers.FertilizantesProperty(), nome));

                    var barra = new VProgressBar();
                    grade.Children.Add(barra);
                    Definir(barra, Layoutable.HeightProperty, 71d);
                    Definir(barra, Grid.RowProperty, linhaBarra);
                    Definir(barra, TemplatedControl.BackgroundProperty, new ImmutableSolidColorBrush(3221011300u));
                    Definir(barra, TemplatedControl.BorderBrushProperty, new ImmutableSolidColorBrush(4294753124u));
                    Definir(barra, TemplatedControl.BorderThicknessProperty, new Thickness(2, 2, 2, 2));
                    Definir(barra, TemplatedControl.CornerRadiusProperty, new CornerRadius(8, 8, 8, 8));
                    Definir(barra, TemplatedControl.FontSizeProperty, 56d);
                    Definir(barra, TemplatedControl.FontWeightProperty, FontWeight.Bold);
                    Definir(barra, Layoutable.MarginProperty, new Thickness(0, 0, 0, 0));
                    Definir(barra, TemplatedControl.ForegroundProperty, new ImmutableSolidColorBrush(4294753124u));
                    // The 0 to 100 range matches the percentage produced by the Percentual
                    // converter below. For example, a converter result of 50 fills half the bar.
                    Definir(barra, RangeBase.MaximumProperty, 100d);
                    Definir(barra, RangeBase.MinimumProperty, 0d);
                    Definir(barra, VProgressBar.ShowProgressTextProperty, true);
                    Definir(barra, VProgressBar.VTextForegroundProperty, new ImmutableSolidColorBrush(4278190080u));
                    var percentual = new MultiBinding
                    {
                        Converter = ConvertersFertil.Percentual,
                    };
                    // MultiBinding passes values to the converter in the order they are added. The
                    // level under Niveis arrives first and the total under Fertilizantes second,
                    // so swapping these lines swaps the converter's inputs.
                    percentual.Bindings.Add(Ligacao(XamlIlHelpers.NiveisProperty(), nivel));
                    percentual.Bindings.Add(Ligacao(XamlIlHelpers.FertilizantesProperty(), total));
                    barra.Bind(RangeBase.ValueProperty, percentual);
                }
            }
        }
    }
}
#pragma warning restore 1591
