/*
 * Builds and returns one visual tree for a dose status panel, with every fixed value set at
 * template priority. Two local helpers do the repeated work: one resolves static resources against
 * a target property, and the other builds compiled bindings that start at the templated parent's
 * ModeloControlador value and step through model properties. The tree holds a title, a dose
 * readout, a unit label, a sensor list capped by a converter, and a tank-level bar fed by a
 * two-value multibinding. The sensor list's panel and item visuals are built later by Build_3 and
 * Build_4, which receive the same context object created here.
 */
using System;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Data;
using Avalonia.Data.Converters;
using Avalonia.Data.Core;
using Avalonia.Layout;
using Avalonia.Markup.Xaml.MarkupExtensions;
using Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings;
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
        private partial class XamlClosure_16
        {
            /// <summary>
            /// Each call creates a fresh context and a fresh tree, so nothing is shared between
            /// instances except what the context and the static resources supply. The returned
            /// panel is the root, and all other controls are reached through its Items collection.
            /// </summary>
            public static unsafe object Build_2(IServiceProvider serviceProvider)
            {
                var context = CreateContext(serviceProvider);

                // The extension needs to know which property it is filling, so the target is set
                // just before ProvideValue and cleared right after. Clearing it keeps a later
                // lookup, such as the converter lookup that passes null, from seeing a stale
                // target.
                object ProvideResource(string key, AvaloniaProperty targetProperty)
                {
                    context.ProvideTargetProperty = targetProperty;
                    object value = new StaticResourceExtension(key).ProvideValue(context);
                    context.ProvideTargetProperty = null;
                    return value;
                }

                // The path always begins at the templated parent and reads
                // InfoDoseFertil1P.ModeloControladorProperty through the Avalonia-property
                // accessor. Each argument then adds one INPC step, in argument order. For example,
                // (Fertilizantes, NomePrimeiro) yields templated parent → ModeloControlador →
                // Fertilizantes → NomePrimeiro, and a change at any step re-evaluates the binding.
                // Each call returns a new extension, so converters or formats set on one result do
                // not affect the others.
                CompiledBindingExtension BindToModel(params IPropertyInfo[] properties)
                {
                    var builder = new CompiledBindingPathBuilder()
                        .TemplatedParent()
                        .Property(InfoDoseFertil1P.ModeloControladorProperty, PropertyInfoAccessorFactory.CreateAvaloniaPropertyAccessor);
                    foreach (IPropertyInfo property in properties)
                    {
                        builder = builder.Property(property, PropertyInfoAccessorFactory.CreateInpcPropertyAccessor);
                    }
                    return new CompiledBindingExtension(builder.Build());
                }

                var panel = new InfoStatusPanel();
                // The panel is recorded as the context's intermediate root before any resource
                // lookup or child creation takes place in this method.
                context.IntermediateRoot = panel;
                panel.Name = "PART_Panel";
                // The name set on the control and the name registered in the scope use the same
                // string, so a lookup by name finds this instance. Renaming one without the other
                // would break that lookup.
                context.AvaloniaNameScope.Register("PART_Panel", panel);
                panel.SetValue(Layoutable.HorizontalAlignmentProperty, HorizontalAlignment.Left, BindingPriority.Template);
                // This is a plain CLR assignment rather than SetValue, so it carries no template
                // priority and simply uses the enum's default member.
                panel.TipoPainel = default(TipoPainel);
                panel.SetValue(InfoStatusPanel.VBackgroundProperty, new ImmutableSolidColorBrush(2785281028u), BindingPriority.Template);
                panel.SetValue(InfoStatusPanel.VBorderBrushProperty, new ImmutableSolidColorBrush(4284343551u), BindingPriority.Template);
                panel.SetValue(InfoStatusPanel.VBorderThicknessProperty, new Thickness(2, 2, 2, 2), BindingPriority.Template);
                panel.SetValue(InfoStatusPanel.VCornerRadiusProperty, new CornerRadius(16, 16, 16, 16), BindingPriority.Template);
                // The resource is returned as object, so it goes through the dynamic setter
                // instead of a typed SetValue call. The same key is later used for the collapsed
                // icon.
                XamlDynamicSetters.SetVExpandedIcon(panel, BindingPriority.Template, ProvideResource("IconeBalde", InfoStatusPanel.VExpandedIconProperty));
                panel.SetValue(InfoStatusPanel.VExpandedIconForegroundProperty, new ImmutableSolidColorBrush(4294967295u), BindingPriority.Template);
                panel.SetValue(InfoStatusPanel.VExpandedIconHeightProperty, 32d, BindingPriority.Template);
                panel.SetValue(InfoStatusPanel.VExpandedIconVerticalAlignmentProperty, VerticalAlignment.Top, BindingPriority.Template);
                panel.SetValue(InfoStatusPanel.VExpandedIconWidthProperty, 32d, BindingPriority.Template);
                panel.SetValue(InfoStatusPanel.VExpandedPaddingProperty, new Thickness(16, 16, 16, 0), BindingPriority.Template);
                // This property is typed as a nullable double, so the width is boxed as double?
                // rather than double.
                panel.SetValue(InfoStatusPanel.VExpandedWidthProperty, new double?(420), BindingPriority.Template);
                // The header's top corners and bottom corners are split into two radii, each
                // rounded at 16 on one side only. Together they match the 16 radius used for the
                // whole panel.
                panel.SetValue(InfoStatusPanel.VHeaderExpandedBottomCornerRadiusProperty, new CornerRadius(0, 0, 16, 16), BindingPriority.Template);
                panel.SetValue(InfoStatusPanel.VHeaderExpandedTopCornerRadiusProperty, new CornerRadius(16, 16, 0, 0), BindingPriority.Template);
                // The collapsed size is 120 by 120, as set here and on VWidth below, while the
                // expanded width is 420.
                panel.SetValue(InfoStatusPanel.VHeightProperty, 120d, BindingPriority.Template);
                XamlDynamicSetters.SetVIcon(panel, BindingPriority.Template, ProvideResource("IconeBalde", InfoStatusPanel.VIconProperty));
                panel.SetValue(InfoStatusPanel.VIconForegroundProperty, new ImmutableSolidColorBrush(4294967295u), BindingPriority.Template);
                panel.SetValue(InfoStatusPanel.VIconHeightProperty, 48d, BindingPriority.Template);
                panel.SetValue(InfoStatusPanel.VIconHorizontalAlignmentProperty, HorizontalAlignment.Center, BindingPriority.Template);
                panel.SetValue(InfoStatusPanel.VIconVerticalAlignmentProperty, VerticalAlignment.Center, BindingPriority.Template);
                panel.SetValue(InfoStatusPanel.VIconWidthProperty, 48d, BindingPriority.Template);
                panel.SetValue(InfoStatusPanel.VTitleFontSizeProperty, 34d, BindingPriority.Template);
                panel.SetValue(InfoStatusPanel.VTitleFontWeightProperty, FontWeight.Bold, BindingPriority.Template);
                panel.SetValue(InfoStatusPanel.VTitleForegroundProperty, new ImmutableSolidColorBrush(4294967295u), BindingPriority.Template);
                panel.SetValue(InfoStatusPanel.VTitleTextProperty, StringsFertil.DoseKgHa, BindingPriority.Template);
                panel.SetValue(InfoStatusPanel.VTitleVerticalAlignmentProperty, VerticalAlignment.Center, BindingPriority.Template);
                panel.SetValue(InfoStatusPanel.VWidthProperty, 120d, BindingPriority.Template);

                // The panel takes its content through Items rather than through a single Child, so
                // this stack is its only item.
                var content = new StackPanel();
                panel.Items.Add(content);
                content.SetValue(Layoutable.HorizontalAlignmentProperty, HorizontalAlignment.Center, BindingPriority.Template);

                var title = new TextBlock();
                content.Children.Add(title);
                title.SetValue(Layoutable.HorizontalAlignmentProperty, HorizontalAlignment.Left, BindingPriority.Template);
                title.SetValue(TextBlock.FontSizeProperty, 26d, BindingPriority.Template);
                title.SetValue(Layoutable.MarginProperty, new Thickness(0, 0, 0, 5), BindingPriority.Template);
                title.SetValue(TextBlock.FontWeightProperty, FontWeight.Bold, BindingPriority.Template);
                title.SetValue(TextBlock.TextTrimmingProperty, TextTrimming.CharacterEllipsis, BindingPriority.Template);
                title.SetValue(Layoutable.MaxWidthProperty, 400d, BindingPriority.Template);
                // The binding resolves to ModeloControlador.Fertilizantes.NomePrimeiro. Text
                // longer than the 400 MaxWidth is cut with an ellipsis.
                title.Bind(TextBlock.TextProperty, BindToModel(XamlIlHelpers.FertilizantesProperty(), XamlIlHelpers.NomePrimeiroProperty()));
                title.SetValue(TextBlock.ForegroundProperty, new ImmutableSolidColorBrush(4294967295u), BindingPriority.Template);

                var doseRow = new StackPanel();
                content.Children.Add(doseRow);
                doseRow.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal, BindingPriority.Template);

                var doseBorder = new Border();
                doseRow.Children.Add(doseBorder);
                doseBorder.SetValue(Layoutable.HeightProperty, 70d, BindingPriority.Template);
                doseBorder.SetValue(Layoutable.WidthProperty, 224d, BindingPriority.Template);
                // The border's fill comes from Doses.CorPrimeiro, passed through the
                // "ConvertFloatToColor" resource. That lookup passes a null target property
                // because the value is used as a converter, not assigned to a property.
                CompiledBindingExtension backgroundBinding = BindToModel(XamlIlHelpers.DosesProperty(), XamlIlHelpers.CorPrimeiroProperty());
                backgroundBinding.Converter = (IValueConverter)ProvideResource("ConvertFloatToColor", null);
                doseBorder.Bind(Border.BackgroundProperty, backgroundBinding);
                doseBorder.SetValue(Border.CornerRadiusProperty, new CornerRadius(8, 8, 8, 8), BindingPriority.Template);

                var doseText = new TextBlock();
                doseBorder.Child = doseText;
                doseText.SetValue(Layoutable.HorizontalAlignmentProperty, HorizontalAlignment.Center, BindingPriority.Template);
                doseText.SetValue(Layoutable.VerticalAlignmentProperty, VerticalAlignment.Center, BindingPriority.Template);
                doseText.SetValue(TextBlock.FontSizeProperty, 48d, BindingPriority.Template);
                doseText.SetValue(TextBlock.FontWeightProperty, FontWeight.ExtraBold, BindingPriority.Template);
                doseText.SetValue(TextBlock.ForegroundProperty, new ImmutableSolidColorBrush(4278190080u), BindingPriority.Template);
                CompiledBindingExtension doseBinding = BindToModel(XamlIlHelpers.DosesProperty(), XamlIlHelpers.DosePrimeiroProperty());
                // The F2 format fixes two decimals, so a dose of 12.5 is shown as "12.50" and a
                // dose of 3 as "3.00".
                doseBinding.StringFormat = "{0:F2}";
                doseText.Bind(TextBlock.TextProperty, doseBinding);

                var sideBox = new Viewbox();
                doseRow.Children.Add(sideBox);
                sideBox.SetValue(Layoutable.WidthProperty, 80d, BindingPriority.Template);
                sideBox.SetValue(Layoutable.MarginProperty, new Thickness(5, 0, 0, 0), BindingPriority.Template);
                sideBox.SetValue(Layoutable.HeightProperty, 35d, BindingPriority.Template);
                sideBox.SetValue(Layoutable.HorizontalAlignmentProperty, HorizontalAlignment.Center, BindingPriority.Template);
                sideBox.SetValue(Layoutable.VerticalAlignmentProperty, VerticalAlignment.Bottom, BindingPriority.Template);

                var sideText = new TextBlock();
                sideBox.Child = sideText;
                sideText.SetValue(TextBlock.TextAlignmentProperty, TextAlignment.Center, BindingPriority.Template);
                sideText.SetValue(TextBlock.FontSizeProperty, 28d, BindingPriority.Template);
                sideText.SetValue(TextBlock.FontWeightProperty, FontWeight.SemiBold, BindingPriority.Template);
                sideText.SetValue(TextBlock.ForegroundProperty, new ImmutableSolidColorBrush(4284343551u), BindingPriority.Template);
                // The side label binds to Doses.UnidadePrimeiro and uses both a converter and a
                // format string. Avalonia runs the converter first and then applies the format to
                // the converted result.
                CompiledBindingExtension sideBinding = BindToModel(XamlIlHelpers.DosesProperty(), XamlIlHelpers.UnidadePrimeiroProperty());
                sideBinding.StringFormat = "{0:F2}";
                sideBinding.Converter = ConvertersFertil.TrimDecimalZeros;
                sideText.Bind(TextBlock.TextProperty, sideBinding);

                // This label's text is a literal string, not a resource, so it is not taken from
                // StringsFertil like the other captions.
                var rpmLabel = new TextBlock();
                content.Children.Add(rpmLabel);
                rpmLabel.SetValue(Layoutable.MarginProperty, new Thickness(0, 10, 0, 5), BindingPriority.Template);
                rpmLabel.SetValue(Layoutable.HorizontalAlignmentProperty, HorizontalAlignment.Left, BindingPriority.Template);
                rpmLabel.SetValue(TextBlock.FontSizeProperty, 26d, BindingPriority.Template);
                rpmLabel.SetValue(TextBlock.FontWeightProperty, FontWeight.Bold, BindingPriority.Template);
                rpmLabel.SetValue(TextBlock.TextProperty, "RPM", BindingPriority.Template);
                rpmLabel.SetValue(TextBlock.ForegroundProperty, new ImmutableSolidColorBrush(4294967295u), BindingPriority.Template);

                var sensorsBorder = new Border();
                content.Children.Add(sensorsBorder);
                sensorsBorder.SetValue(Layoutable.HeightProperty, 55d, BindingPriority.Template);
                sensorsBorder.SetValue(Layoutable.WidthProperty, 302d, BindingPriority.Template);
                // Clipping keeps sensor items that do not fit inside the 302 by 55 border from
                // drawing outside it.
                sensorsBorder.SetValue(Visual.ClipToBoundsProperty, true, BindingPriority.Template);
                sensorsBorder.SetValue(Border.CornerRadiusProperty, new CornerRadius(8, 8, 8, 8), BindingPriority.Template);

                var sensors = new ItemsControl();
                sensorsBorder.Child = sensors;
                sensors.SetValue(Layoutable.HorizontalAlignmentProperty, HorizontalAlignment.Stretch, BindingPriority.Template);
                // ItemsSource is bound to ModeloControlador.Sensores through the MaxThreeItems
                // converter, so the list receives the converted collection rather than the model's
                // collection directly.
                CompiledBindingExtension sensorsBinding = BindToModel(XamlIlHelpers.SensoresProperty());
                sensorsBinding.Converter = ConvertersFertil.MaxThreeItems;
                sensors.Bind(ItemsControl.ItemsSourceProperty, sensorsBinding);
                var itemsPanel = new global::Avalonia.Markup.Xaml.Templates.ItemsPanelTemplate
                {
                    // The panel is not built now. Build_3 runs each time the template is
                    // instantiated, and it receives this same context so it can resolve services
                    // and resources the way this method does.
                    Content = XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<Control>((nint)(delegate*<IServiceProvider, object>)(&Build_3), context)
                };
                sensors.SetValue(ItemsControl.ItemsPanelProperty, itemsPanel, BindingPriority.Template);
                var itemTemplate = new global::Avalonia.Markup.Xaml.Templates.DataTemplate
                {
                    // The data template is declared for SensoresFertil items, and its visuals come
                    // from Build_4, which is deferred in the same way as the items panel.
                    DataType = typeof(SensoresFertil),
                    Content = XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<Control>((nint)(delegate*<IServiceProvider, object>)(&Build_4), context)
                };
                sensors.SetValue(ItemsControl.ItemTemplateProperty, itemTemplate, BindingPriority.Template);

                var tankLabel = new TextBlock();
                content.Children.Add(tankLabel);
                tankLabel.SetValue(Layoutable.MarginProperty, new Thickness(0, 10, 0, 5), BindingPriority.Template);
                tankLabel.SetValue(TextBlock.FontSizeProperty, 26d, BindingPriority.Template);
                tankLabel.SetValue(TextBlock.FontWeightProperty, FontWeight.Bold, BindingPriority.Template);
                tankLabel.SetValue(TextBlock.ForegroundProperty, new ImmutableSolidColorBrush(4294967295u), BindingPriority.Template);
                tankLabel.SetValue(TextBlock.TextProperty, StringsFertil.Tanque, BindingPriority.Template);

                // The bar's range is fixed at 0 to 100, so the value produced by the multibinding
                // is read as a percentage of that span.
                var tankLevel = new VProgressBar();
                content.Children.Add(tankLevel);
                tankLevel.SetValue(Layoutable.WidthProperty, 304d, BindingPriority.Template);
                tankLevel.SetValue(Layoutable.HeightProperty, 59d, BindingPriority.Template);
                tankLevel.SetValue(TemplatedControl.BackgroundProperty, new ImmutableSolidColorBrush(3221011300u), BindingPriority.Template);
                tankLevel.SetValue(TemplatedControl.BorderBrushProperty, new ImmutableSolidColorBrush(4294753124u), BindingPriority.Template);
                tankLevel.SetValue(TemplatedControl.BorderThicknessProperty, new Thickness(2, 2, 2, 2), BindingPriority.Template);
                tankLevel.SetValue(TemplatedControl.CornerRadiusProperty, new CornerRadius(8, 8, 8, 8), BindingPriority.Template);
                tankLevel.SetValue(TemplatedControl.FontSizeProperty, 56d, BindingPriority.Template);
                tankLevel.SetValue(TemplatedControl.FontWeightProperty, FontWeight.Bold, BindingPriority.Template);
                tankLevel.SetValue(Layoutable.MarginProperty, new Thickness(0, 0, 0, 0), BindingPriority.Template);
                tankLevel.SetValue(TemplatedControl.ForegroundProperty, new ImmutableSolidColorBrush(4294753124u), BindingPriority.Template);
                tankLevel.SetValue(RangeBase.MaximumProperty, 100d, BindingPriority.Template);
                tankLevel.SetValue(RangeBase.MinimumProperty, 0d, BindingPriority.Template);
                tankLevel.SetValue(VProgressBar.ShowProgressTextProperty, true, BindingPriority.Template);
                tankLevel.SetValue(VProgressBar.VTextForegroundProperty, new ImmutableSolidColorBrush(4278190080u), BindingPriority.Template);
                // The Percentual converter receives the child bindings' values by position. Index
                // 0 is Niveis.NivelPrimeiro and index 1 is Fertilizantes.TotalPrimeiro, so
                // swapping the Add calls below changes what the converter sees.
                var levelBinding = new MultiBinding
                {
                    Converter = ConvertersFertil.Percentual
                };
                // Each child binding comes from BindToModel, so both start at the templated
                // parent's ModeloControlador. A change to either value re-runs the converter.
                levelBinding.Bindings.Add(BindToModel(XamlIlHelpers.NiveisProperty(), XamlIlHelpers.NivelPrimeiroProperty()));
                levelBinding.Bindings.Add(BindToModel(XamlIlHelpers.FertilizantesProperty(), XamlIlHelpers.TotalPrimeiroProperty()));
                tankLevel.Bind(RangeBase.ValueProperty, levelBinding);

                // Every child has already been attached, so returning the panel hands back the
                // complete tree. The sensor visuals are still produced later by the deferred
                // Build_3 and Build_4 calls.
                return panel;
            }
        }
    }
}
