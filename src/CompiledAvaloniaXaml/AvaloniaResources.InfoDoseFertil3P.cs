/*
 * Builds the control tree for a dose panel: an InfoStatusPanel holding a three-page Carousel that
 * shows, for three products, the doses, the sensor lists and the fill levels. Every binding starts
 * at the templated parent's ModeloControladorProperty and then follows property-change-notifying
 * properties. All the local helpers share one context created from the service provider. Montar
 * wraps each element in BeginInit/EndInit and keeps it on the context's parent stack while it is
 * configured, so nested helpers and markup extensions resolve against the right ancestor. Sensor
 * item panels and item templates are not built here; they come from the Build_3 to Build_8
 * factories, which run when those templates are applied.
 */
using System;
using System.ComponentModel;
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
        private partial class XamlClosure_18
        {
            /// <summary>
            /// Returns the root InfoStatusPanel as object. The method is unsafe because it takes
            /// the addresses of Build_3 to Build_8 as function pointers further down.
            /// </summary>
            public static unsafe object Build_2(IServiceProvider servicos)
            {
                // Template priority ranks below LocalValue, so a local value later set on any of
                // these parts takes precedence over the values assigned here.
                const BindingPriority prioridade = BindingPriority.Template;
                // The context carries the parent stack, the name scope and the
                // ProvideTargetProperty slot that every helper below reads or changes, so the
                // helpers must run in the nesting order used here.
                var contexto = CreateContext(servicos);

                // The argument is a packed ARGB value with alpha in the top byte; for example,
                // 0xFFFFFFFF is opaque white and 0xFF000000 is opaque black.
                IBrush Cor(uint argb) => new ImmutableSolidColorBrush(argb);

                // The element is attached to its parent before it is pushed, so it already sits in
                // the tree while configurar runs. Each PushParent is matched by a PopParent before
                // EndInit, which keeps the shared parent stack balanced for the next sibling.
                void Montar<T>(T elemento, Action<T> anexar, Action<T> configurar) where T : StyledElement
                {
                    elemento.BeginInit();
                    anexar(elemento);
                    contexto.PushParent(elemento);
                    configurar(elemento);
                    contexto.PopParent();
                    elemento.EndInit();
                }

                // The path always begins with TemplatedParent, then reads
                // ModeloControladorProperty as an Avalonia property, then each argument in order
                // through INPC accessors. For example, CriarVinculo(Doses, CorPrimeiro) binds to
                // TemplatedParent.ModeloControlador.Doses.CorPrimeiro. With a single argument, as
                // for Sensores, the path stops one level below ModeloControlador.
                CompiledBindingExtension CriarVinculo(params IPropertyInfo[] caminho)
                {
                    var construtor = new CompiledBindingPathBuilder()
                        .TemplatedParent()
                        .Property(InfoDoseFertil3P.ModeloControladorProperty, PropertyInfoAccessorFactory.CreateAvaloniaPropertyAccessor);
                    foreach (var propriedade in caminho)
                        construtor = construtor.Property(propriedade, PropertyInfoAccessorFactory.CreateInpcPropertyAccessor);
                    return new CompiledBindingExtension(construtor.Build());
                }

                // The target property is set only for the duration of ProvideValue and then
                // cleared, so a later extension cannot see a stale target. The target may be a
                // real Avalonia property or a property-info object such as Bindings when the
                // binding goes into a MultiBinding.
                CompiledBinding Fornecer(CompiledBindingExtension vinculo, object alvo)
                {
                    contexto.ProvideTargetProperty = alvo;
                    var resultado = vinculo.ProvideValue(contexto);
                    contexto.ProvideTargetProperty = null;
                    return resultado;
                }

                // A static resource lookup resolves against whatever is currently on the parent
                // stack, so the result depends on where in the nesting this is called. It uses the
                // same set-then-clear handling of the target property as Fornecer.
                object ObterRecurso(string chave, object alvo)
                {
                    var recurso = new StaticResourceExtension(chave);
                    contexto.ProvideTargetProperty = alvo;
                    var valor = recurso.ProvideValue(contexto);
                    contexto.ProvideTargetProperty = null;
                    return valor;
                }

                void VincularTexto(TextBlock bloco, CompiledBindingExtension vinculo)
                    => bloco.Bind(TextBlock.TextProperty, Fornecer(vinculo, TextBlock.TextProperty));

                // Adds a bold, left-aligned title with a font size of 28, trimmed with an ellipsis
                // at larguraMaxima, with its text bound to Fertilizantes.<produto>. A null coluna
                // or alinhamentoVertical leaves that property unset. Dose titles use column 0 and
                // a maximum width of 220; sensor and progress titles use 320.
                void AdicionarTitulo(Controls destino, IPropertyInfo produto, int? coluna, int linha,
                    VerticalAlignment? alinhamentoVertical, Thickness margem, double larguraMaxima)
                {
                    Montar(new TextBlock(), c => destino.Add(c), titulo =>
                    {
                        if (coluna.HasValue)
                            titulo.SetValue(Grid.ColumnProperty, coluna.Value, prioridade);
                        titulo.SetValue(Grid.RowProperty, linha, prioridade);
                        if (alinhamentoVertical.HasValue)
                            titulo.SetValue(Layoutable.VerticalAlignmentProperty, alinhamentoVertical.Value, prioridade);
                        titulo.SetValue(TextBlock.FontSizeProperty, 28d, prioridade);
                        titulo.SetValue(Layoutable.MarginProperty, margem, prioridade);
                        titulo.SetValue(Layoutable.HorizontalAlignmentProperty, HorizontalAlignment.Left, prioridade);
                        titulo.SetValue(TextBlock.TextTrimmingProperty, TextTrimming.CharacterEllipsis, prioridade);
                        titulo.SetValue(Layoutable.MaxWidthProperty, larguraMaxima, prioridade);
                        titulo.SetValue(TextBlock.FontWeightProperty, FontWeight.Bold, prioridade);
                        titulo.SetValue(TextBlock.ForegroundProperty, Cor(0xFFFFFFFFu), prioridade);
                        VincularTexto(titulo, CriarVinculo(XamlIlHelpers.FertilizantesProperty(), produto));
                    });
                }

                // Builds a 2x2 grid. The title sits in row 0, column 0. A coloured box in row 1,
                // column 0 shows the main value. A Viewbox in row 1, column 1 shows the secondary
                // value. The "*,Auto" columns give the box all width left over after the fixed
                // 80-wide Viewbox and the 10 spacing.
                void AdicionarDose(Controls destino, IPropertyInfo produto, IPropertyInfo valorCor,
                    IPropertyInfo valorPrincipal, IPropertyInfo valorSecundario)
                {
                    Montar(new Grid(), c => destino.Add(c), grade =>
                    {
                        grade.ColumnDefinitions = new ColumnDefinitions("*,Auto");
                        grade.RowDefinitions = new RowDefinitions("Auto,*");
                        grade.SetValue(Grid.ColumnSpacingProperty, 10d, prioridade);

                        // Only column 0 is set, so the title is limited to the star column and
                        // trimmed at a width of 220.
                        AdicionarTitulo(grade.Children, produto, 0, 0, null, new Thickness(0, 0, 0, 5), 220d);

                        Montar(new Border(), c => grade.Children.Add(c), moldura =>
                        {
                            moldura.SetValue(Grid.ColumnProperty, 0, prioridade);
                            moldura.SetValue(Grid.RowProperty, 1, prioridade);
                            moldura.SetValue(Layoutable.HeightProperty, 70d, prioridade);
                            // The background colour comes from Doses.<valorCor> passed through a
                            // converter.
                            var fundo = CriarVinculo(XamlIlHelpers.DosesProperty(), valorCor);
                            // The binding extension is pushed as parent so that the static
                            // resource lookup resolves with the binding's Converter property as
                            // its target. The converter is set before Fornecer turns the extension
                            // into a binding.
                            contexto.PushParent(fundo);
                            fundo.Converter = (IValueConverter)ObterRecurso("ConvertFloatToColor", XamlIlHelpers.ConverterProperty());
                            contexto.PopParent();
                            moldura.Bind(Border.BackgroundProperty, Fornecer(fundo, Border.BackgroundProperty));
                            moldura.SetValue(Border.CornerRadiusProperty, new CornerRadius(8), prioridade);

                            Montar(new TextBlock(), c => moldura.Child = c, valor =>
                            {
                                valor.SetValue(Layoutable.HorizontalAlignmentProperty, HorizontalAlignment.Center, prioridade);
                                valor.SetValue(Layoutable.VerticalAlignmentProperty, VerticalAlignment.Center, prioridade);
                                valor.SetValue(TextBlock.FontSizeProperty, 56d, prioridade);
                                valor.SetValue(TextBlock.FontWeightProperty, FontWeight.ExtraBold, prioridade);
                                valor.SetValue(TextBlock.ForegroundProperty, Cor(0xFF000000u), prioridade);
                                var texto = CriarVinculo(XamlIlHelpers.DosesProperty(), valorPrincipal);
                                // Two fixed decimals: a value of 12.5 is shown as "12.50".
                                texto.StringFormat = "{0:F2}";
                                VincularTexto(valor, texto);
                            });
                        });

                        // The Viewbox scales its text to fit the 80x35 box, so long values shrink
                        // instead of overflowing. It is aligned to the bottom of row 1.
                        Montar(new Viewbox(), c => grade.Children.Add(c), caixa =>
                        {
                            caixa.SetValue(Grid.ColumnProperty, 1, prioridade);
                            caixa.SetValue(Grid.RowProperty, 1, prioridade);
                            caixa.SetValue(Layoutable.WidthProperty, 80d, prioridade);
                            caixa.SetValue(Layoutable.MarginProperty, new Thickness(5, 0, 0, 0), prioridade);
                            caixa.SetValue(Layoutable.HeightProperty, 35d, prioridade);
                            caixa.SetValue(Layoutable.HorizontalAlignmentProperty, HorizontalAlignment.Center, prioridade);
                            caixa.SetValue(Layoutable.VerticalAlignmentProperty, VerticalAlignment.Bottom, prioridade);

                            Montar(new TextBlock(), c => caixa.Child = c, valor =>
                            {
                                valor.SetValue(TextBlock.TextAlignmentProperty, TextAlignment.Center, prioridade);
                                valor.SetValue(TextBlock.FontSizeProperty, 28d, prioridade);
                                valor.SetValue(TextBlock.FontWeightProperty, FontWeight.SemiBold, prioridade);
                                valor.SetValue(TextBlock.ForegroundProperty, Cor(0xFF5DE4FFu), prioridade);
                                var texto = CriarVinculo(XamlIlHelpers.DosesProperty(), valorSecundario);
                                texto.StringFormat = "{0:F2}";
                                // TrimDecimalZeros is attached alongside the "{0:F2}" format. In
                                // Avalonia bindings, the converter runs first and the format is
                                // applied to its output.
                                texto.Converter = ConvertersFertil.TrimDecimalZeros;
                                VincularTexto(valor, texto);
                            });
                        });
                    });
                }

                // Adds a vertically centred title with a margin of margemTitulo and a width limit
                // of 320, followed by a clipped, 56-high rounded Border that holds a list. The
                // list source does not depend on produto. What differs between the three calls is
                // the title and the item panel and item template factories passed in.
                void AdicionarSensores(Controls destino, IPropertyInfo produto, Thickness margemTitulo,
                    nint painelItens, nint modeloItem)
                {
                    AdicionarTitulo(destino, produto, null, 0, VerticalAlignment.Center, margemTitulo, 320d);

                    Montar(new Border(), c => destino.Add(c), moldura =>
                    {
                        moldura.SetValue(Layoutable.HeightProperty, 56d, prioridade);
                        moldura.SetValue(Visual.ClipToBoundsProperty, true, prioridade);
                        moldura.SetValue(Border.CornerRadiusProperty, new CornerRadius(8), prioridade);

                        Montar(new ItemsControl(), c => moldura.Child = c, lista =>
                        {
                            lista.SetValue(Layoutable.HorizontalAlignmentProperty, HorizontalAlignment.Stretch, prioridade);
                            // The items source is ModeloControlador.Sensores passed through
                            // MaxThreeItems.
                            var itens = CriarVinculo(XamlIlHelpers.SensoresProperty());
                            itens.Converter = ConvertersFertil.MaxThreeItems;
                            lista.Bind(ItemsControl.ItemsSourceProperty, Fornecer(itens, ItemsControl.ItemsSourceProperty));

                            // The panel template holds a deferred factory built from the
                            // painelItens function pointer and the shared context. The panel
                            // control is created when the template is applied, not now.
                            var painelModelo = new ItemsPanelTemplate();
                            contexto.PushParent(painelModelo);
                            painelModelo.Content = XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<Control>(painelItens, contexto);
                            contexto.PopParent();
                            lista.SetValue(ItemsControl.ItemsPanelProperty, painelModelo, prioridade);

                            // DataType limits this template to SensoresFertil items. Its content,
                            // like the panel's, is produced later by the modeloItem factory.
                            var modelo = new DataTemplate();
                            contexto.PushParent(modelo);
                            modelo.DataType = typeof(SensoresFertil);
                            modelo.Content = XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<Control>(modeloItem, contexto);
                            contexto.PopParent();
                            lista.SetValue(ItemsControl.ItemTemplateProperty, modelo, prioridade);
                        });
                    });
                }

                // Adds a VProgressBar in the given grid row with a range of 0 to 100 and its
                // progress text shown. Its Value comes from a MultiBinding that feeds
                // Niveis.<realizado> and Fertilizantes.<previsto> to the Percentual converter.
                void AdicionarProgresso(Controls destino, int linha, IPropertyInfo realizado, IPropertyInfo previsto)
                {
                    Montar(new VProgressBar(), c => destino.Add(c), barra =>
                    {
                        barra.SetValue(Grid.RowProperty, linha, prioridade);
                        barra.SetValue(Layoutable.HeightProperty, 71d, prioridade);
                        barra.SetValue(TemplatedControl.BackgroundProperty, Cor(0xBFFCBB64u), prioridade);
                        barra.SetValue(TemplatedControl.BorderBrushProperty, Cor(0xFFFCBB64u), prioridade);
                        barra.SetValue(TemplatedControl.BorderThicknessProperty, new Thickness(2), prioridade);
                        barra.SetValue(TemplatedControl.CornerRadiusProperty, new CornerRadius(8), prioridade);
                        barra.SetValue(TemplatedControl.FontSizeProperty, 56d, prioridade);
                        barra.SetValue(TemplatedControl.FontWeightProperty, FontWeight.Bold, prioridade);
                        barra.SetValue(Layoutable.MarginProperty, new Thickness(0), prioridade);
                        barra.SetValue(TemplatedControl.ForegroundProperty, Cor(0xFFFCBB64u), prioridade);
                        barra.SetValue(RangeBase.MaximumProperty, 100d, prioridade);
                        barra.SetValue(RangeBase.MinimumProperty, 0d, prioridade);
                        barra.SetValue(VProgressBar.ShowProgressTextProperty, true, prioridade);
                        barra.SetValue(VProgressBar.VTextForegroundProperty, Cor(0xFF000000u), prioridade);

                        // The MultiBinding is pushed as parent while its child bindings are
                        // provided, with Bindings as their target. The level binding is added
                        // first and the total second, and the converter receives the values in
                        // that order.
                        var percentual = new MultiBinding();
                        contexto.PushParent(percentual);
                        percentual.Converter = ConvertersFertil.Percentual;
                        percentual.Bindings.Add(Fornecer(CriarVinculo(XamlIlHelpers.NiveisProperty(), realizado), XamlIlHelpers.BindingsProperty()));
                        percentual.Bindings.Add(Fornecer(CriarVinculo(XamlIlHelpers.FertilizantesProperty(), previsto), XamlIlHelpers.BindingsProperty()));
                        contexto.PopParent();
                        barra.Bind(RangeBase.ValueProperty, percentual);
                    });
                }

                // The panel is registered as IntermediateRoot before BeginInit, and the same
                // object is returned at the end.
                var painel = new InfoStatusPanel();
                contexto.IntermediateRoot = painel;
                var raiz = contexto.IntermediateRoot;
                ((ISupportInitialize)raiz).BeginInit();
                contexto.PushParent(painel);
                painel.Name = "PART_Panel";
                // The name is both set on the control and registered in the template name scope,
                // so the templated control can find this part by the name PART_Panel.
                contexto.AvaloniaNameScope.Register("PART_Panel", painel);

                painel.SetValue(Layoutable.HorizontalAlignmentProperty, HorizontalAlignment.Left, prioridade);
                // TipoPainel is a plain property assignment and so carries no binding priority,
                // unlike the other values set on the panel.
                painel.TipoPainel = TipoPainel.Expansivel;
                painel.SetValue(InfoStatusPanel.VBackgroundProperty, Cor(0xA6040404u), prioridade);
                painel.SetValue(InfoStatusPanel.VBorderBrushProperty, Cor(0xFF5DE4FFu), prioridade);
                painel.SetValue(InfoStatusPanel.VBorderThicknessProperty, new Thickness(2), prioridade);
                painel.SetValue(InfoStatusPanel.VCornerRadiusProperty, new CornerRadius(16), prioridade);
                // The IconeBalde resource is looked up twice, once for the expanded icon and once
                // for the collapsed icon. It goes through XamlDynamicSetters because the lookup
                // returns an untyped object.
                XamlDynamicSetters.SetVExpandedIcon(painel, prioridade, ObterRecurso("IconeBalde", InfoStatusPanel.VExpandedIconProperty));
                painel.SetValue(InfoStatusPanel.VExpandedIconForegroundProperty, Cor(0xFFFFFFFFu), prioridade);
                painel.SetValue(InfoStatusPanel.VExpandedIconHeightProperty, 32d, prioridade);
                painel.SetValue(InfoStatusPanel.VExpandedIconVerticalAlignmentProperty, VerticalAlignment.Top, prioridade);
                painel.SetValue(InfoStatusPanel.VExpandedIconWidthProperty, 32d, prioridade);
                painel.SetValue(InfoStatusPanel.VExpandedPaddingProperty, new Thickness(16, 16, 16, 0), prioridade);
                // The expanded width of 420 is used alongside the collapsed VWidth and VHeight of
                // 120 set below.
                painel.SetValue(InfoStatusPanel.VExpandedWidthProperty, 420d, prioridade);
                painel.SetValue(InfoStatusPanel.VHeaderExpandedBottomCornerRadiusProperty, new CornerRadius(0, 0, 16, 16), prioridade);
                painel.SetValue(InfoStatusPanel.VHeaderExpandedTopCornerRadiusProperty, new CornerRadius(16, 16, 0, 0), prioridade);
                painel.SetValue(InfoStatusPanel.VHeightProperty, 120d, prioridade);
                XamlDynamicSetters.SetVIcon(painel, prioridade, ObterRecurso("IconeBalde", InfoStatusPanel.VIconProperty));
                painel.SetValue(InfoStatusPanel.VIconForegroundProperty, Cor(0xFFFFFFFFu), prioridade);
                painel.SetValue(InfoStatusPanel.VIconHeightProperty, 48d, prioridade);
                painel.SetValue(InfoStatusPanel.VIconHorizontalAlignmentProperty, HorizontalAlignment.Center, prioridade);
                painel.SetValue(InfoStatusPanel.VIconVerticalAlignmentProperty, VerticalAlignment.Center, prioridade);
                painel.SetValue(InfoStatusPanel.VIconWidthProperty, 48d, prioridade);
                painel.SetValue(InfoStatusPanel.VTitleFontSizeProperty, 40d, prioridade);
                painel.SetValue(InfoStatusPanel.VTitleFontWeightProperty, FontWeight.Bold, prioridade);
                painel.SetValue(InfoStatusPanel.VTitleForegroundProperty, Cor(0xFFFFFFFFu), prioridade);
                // The title text is the StringsFertil.DosesKgHa value, set directly rather than
                // bound.
                painel.SetValue(InfoStatusPanel.VTitleTextProperty, StringsFertil.DosesKgHa, prioridade);
                painel.SetValue(InfoStatusPanel.VTitleVerticalAlignmentProperty, VerticalAlignment.Center, prioridade);
                painel.SetValue(InfoStatusPanel.VWidthProperty, 120d, prioridade);

                // The Carousel is not built through Montar because it must stay initialising and
                // on the parent stack while all three pages are added. It is popped and ended at
                // the bottom of the method.
                var paginas = new Carousel();
                paginas.BeginInit();
                painel.Items.Add(paginas);
                contexto.PushParent(paginas);
                paginas.Name = "PART_Paginas";
                // It is registered as PART_Paginas in the same name scope as the panel.
                contexto.AvaloniaNameScope.Register("PART_Paginas", paginas);

                // Switching pages slides the content horizontally over 500 ms.
                var transicao = new CompositePageTransition();
                transicao.PageTransitions.Add(new PageSlide
                {
                    Orientation = PageSlide.SlideAxis.Horizontal,
                    Duration = TimeSpan.FromMilliseconds(500)
                });
                paginas.SetValue(Carousel.PageTransitionProperty, transicao, prioridade);

                // Page 1 stacks one dose section for each of the three products, 20 apart.
                Montar(new StackPanel(), p => paginas.Items.Add(p), doses =>
                {
                    doses.SetValue(StackPanel.SpacingProperty, 20d, prioridade);
                    doses.SetValue(Layoutable.MarginProperty, new Thickness(10, 0, 10, 0), prioridade);
                    AdicionarDose(doses.Children, XamlIlHelpers.NomePrimeiroProperty(), XamlIlHelpers.CorPrimeiroProperty(), XamlIlHelpers.DosePrimeiroProperty(), XamlIlHelpers.UnidadePrimeiroProperty());
                    AdicionarDose(doses.Children, XamlIlHelpers.NomeSegundoProperty(), XamlIlHelpers.CorSegundoProperty(), XamlIlHelpers.DoseSegundoProperty(), XamlIlHelpers.UnidadeSegundoProperty());
                    AdicionarDose(doses.Children, XamlIlHelpers.NomeTerceiroProperty(), XamlIlHelpers.CorTerceiroProperty(), XamlIlHelpers.DoseTerceiroProperty(), XamlIlHelpers.UnidadeTerceiroProperty());
                });

                // The six factories are taken in pairs, one item panel and one item template for
                // each product, and passed as raw pointers to the deferred template factories in
                // AdicionarSensores.
                nint painelSensores1 = (nint)(delegate*<IServiceProvider, object>)&Build_3;
                nint modeloSensor1 = (nint)(delegate*<IServiceProvider, object>)&Build_4;
                nint painelSensores2 = (nint)(delegate*<IServiceProvider, object>)&Build_5;
                nint modeloSensor2 = (nint)(delegate*<IServiceProvider, object>)&Build_6;
                nint painelSensores3 = (nint)(delegate*<IServiceProvider, object>)&Build_7;
                nint modeloSensor3 = (nint)(delegate*<IServiceProvider, object>)&Build_8;

                // Page 2 holds one titled sensor list for each product. The first list has no top
                // margin and the next two are spaced by 20.
                Montar(new StackPanel(), p => paginas.Items.Add(p), sensores =>
                {
                    sensores.SetValue(Layoutable.MarginProperty, new Thickness(10, 0, 10, 0), prioridade);
                    AdicionarSensores(sensores.Children, XamlIlHelpers.NomePrimeiroProperty(), new Thickness(0, 0, 0, 5), painelSensores1, modeloSensor1);
                    AdicionarSensores(sensores.Children, XamlIlHelpers.NomeSegundoProperty(), new Thickness(0, 20, 0, 5), painelSensores2, modeloSensor2);
                    AdicionarSensores(sensores.Children, XamlIlHelpers.NomeTerceiroProperty(), new Thickness(0, 20, 0, 5), painelSensores3, modeloSensor3);
                });

                // Page 3 shows one title and one progress bar for each product.
                Montar(new Grid(), g => paginas.Items.Add(g), progresso =>
                {
                    progresso.SetValue(Layoutable.MarginProperty, new Thickness(10, 0, 10, 0), prioridade);
                    // This gives eleven rows: Auto rows at indices 0, 2, 4, 6, 8 and 10, with
                    // zero-height rows between them. Titles go in rows 0, 4 and 8, and bars go in
                    // rows 2, 6 and 10, so no row is shared.
                    progresso.RowDefinitions = new RowDefinitions("Auto,0,Auto,0,Auto,0,Auto,0,Auto,0,Auto");
                    AdicionarTitulo(progresso.Children, XamlIlHelpers.NomePrimeiroProperty(), null, 0, VerticalAlignment.Center, new Thickness(0, 0, 0, 5), 320d);
                    AdicionarProgresso(progresso.Children, 2, XamlIlHelpers.NivelPrimeiroProperty(), XamlIlHelpers.TotalPrimeiroProperty());
                    AdicionarTitulo(progresso.Children, XamlIlHelpers.NomeSegundoProperty(), null, 4, VerticalAlignment.Center, new Thickness(0, 20, 0, 5), 320d);
                    AdicionarProgresso(progresso.Children, 6, XamlIlHelpers.NivelSegundoProperty(), XamlIlHelpers.TotalSegundoProperty());
                    AdicionarTitulo(progresso.Children, XamlIlHelpers.NomeTerceiroProperty(), null, 8, VerticalAlignment.Center, new Thickness(0, 20, 0, 5), 320d);
                    AdicionarProgresso(progresso.Children, 10, XamlIlHelpers.NivelTerceiroProperty(), XamlIlHelpers.TotalTerceiroProperty());
                });

                // This pops the Carousel, then the panel, which is the reverse of their pushes,
                // and ends initialisation in the same inner-to-outer order.
                contexto.PopParent();
                paginas.EndInit();
                contexto.PopParent();
                ((ISupportInitialize)raiz).EndInit();
                return raiz;
            }
        }
    }
}
