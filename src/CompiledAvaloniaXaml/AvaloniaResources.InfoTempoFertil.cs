/*
 * Builds an InfoStatusPanel named PART_Panel that holds a horizontally sliding Carousel of four
 * pages, and each page stacks three cards that pair an icon with a bound time text. Build_1 sets
 * the panel's look, then calls AddPage once per page, changing only the property info passed in.
 * AddPage calls AddCard three times, and AddCard passes its inner content panel first to an icon
 * callback (AddPath or AddPathIcon) and then to AddTime. Every helper follows the same order:
 * BeginInit, attach to the parent, PushParent, set values, PopParent, EndInit. This keeps the
 * context's parent stack balanced. The shared context also carries the name scope and
 * ProvideTargetProperty, which is set just before a value is resolved and cleared right after.
 */
using System;
using System.ComponentModel;
using Avalonia;
using Avalonia.Animation;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Controls.Shapes;
using Avalonia.Data;
using Avalonia.Data.Core;
using Avalonia.Layout;
using Avalonia.Markup.Xaml.MarkupExtensions;
using Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings;
using Avalonia.Media;
using Avalonia.Media.Immutable;
using Solribex.Apresentacao.Avalonia.Expanders;
using Solribex.Maquina.Controladores.ControladorFertil.Apresentacao.Componentes;
using Solribex.Maquina.Controladores.ControladorFertil.Apresentacao.Converters;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao;

namespace CompiledAvaloniaXaml
{
    public partial class AvaloniaResources
    {
        private partial class XamlClosure_20
        {
            /// <summary>
            /// Returns the finished panel typed as object; the service provider is used only to
            /// create the context that every helper below shares.
            /// </summary>
            public static object Build_1(IServiceProvider servicos)
            {
                var context = CreateContext(servicos);
                context.IntermediateRoot = new InfoStatusPanel();
                object root = context.IntermediateRoot;
                ((ISupportInitialize)root).BeginInit();
                var panel = (InfoStatusPanel)root;
                context.PushParent(panel);
                // The name is also registered in the context's name scope, so the panel can be
                // looked up by "PART_Panel" as well as read from its Name property.
                panel.Name = "PART_Panel";
                context.AvaloniaNameScope.Register("PART_Panel", panel);
                // Every value here uses BindingPriority.Template, which ranks below local values
                // in Avalonia, so a value set directly on the control later overrides these
                // defaults.
                panel.SetValue(Layoutable.HorizontalAlignmentProperty, HorizontalAlignment.Left, BindingPriority.Template);
                panel.SetValue(Layoutable.VerticalAlignmentProperty, VerticalAlignment.Top, BindingPriority.Template);
                // TipoPainel is assigned through its CLR property rather than SetValue, so it does
                // not carry the Template priority used elsewhere.
                panel.TipoPainel = TipoPainel.Expanded;
                panel.SetValue(InfoStatusPanel.VBackgroundProperty, new ImmutableSolidColorBrush(0xA6040404u), BindingPriority.Template);
                panel.SetValue(InfoStatusPanel.VBorderBrushProperty, new ImmutableSolidColorBrush(0xFF5DE4FFu), BindingPriority.Template);
                panel.SetValue(InfoStatusPanel.VBorderThicknessProperty, new Thickness(2d), BindingPriority.Template);
                panel.SetValue(InfoStatusPanel.VCornerRadiusProperty, new CornerRadius(16d), BindingPriority.Template);
                XamlDynamicSetters.SetVExpandedIcon(panel, BindingPriority.Template, StaticResource(context, "Relogio", InfoStatusPanel.VExpandedIconProperty));
                panel.SetValue(InfoStatusPanel.VExpandedIconForegroundProperty, new ImmutableSolidColorBrush(uint.MaxValue), BindingPriority.Template);
                panel.SetValue(InfoStatusPanel.VExpandedIconHeightProperty, 32d, BindingPriority.Template);
                panel.SetValue(InfoStatusPanel.VExpandedIconVerticalAlignmentProperty, VerticalAlignment.Top, BindingPriority.Template);
                panel.SetValue(InfoStatusPanel.VExpandedIconWidthProperty, 32d, BindingPriority.Template);
                panel.SetValue(InfoStatusPanel.VExpandedPaddingProperty, new Thickness(16d, 16d, 16d, 0d), BindingPriority.Template);
                panel.SetValue(InfoStatusPanel.VExpandedWidthProperty, 336d, BindingPriority.Template);
                panel.SetValue(InfoStatusPanel.VHeaderExpandedBottomCornerRadiusProperty, new CornerRadius(0d, 0d, 16d, 16d), BindingPriority.Template);
                panel.SetValue(InfoStatusPanel.VHeaderExpandedTopCornerRadiusProperty, new CornerRadius(16d, 16d, 0d, 0d), BindingPriority.Template);
                panel.SetValue(InfoStatusPanel.VHeightProperty, 120d, BindingPriority.Template);
                XamlDynamicSetters.SetVIcon(panel, BindingPriority.Template, StaticResource(context, "Relogio", InfoStatusPanel.VIconProperty));
                panel.SetValue(InfoStatusPanel.VIconForegroundProperty, new ImmutableSolidColorBrush(uint.MaxValue), BindingPriority.Template);
                panel.SetValue(InfoStatusPanel.VIconHeightProperty, 48d, BindingPriority.Template);
                panel.SetValue(InfoStatusPanel.VIconHorizontalAlignmentProperty, HorizontalAlignment.Center, BindingPriority.Template);
                panel.SetValue(InfoStatusPanel.VIconVerticalAlignmentProperty, VerticalAlignment.Center, BindingPriority.Template);
                panel.SetValue(InfoStatusPanel.VIconWidthProperty, 48d, BindingPriority.Template);
                panel.SetValue(InfoStatusPanel.VTitleFontSizeProperty, 34d, BindingPriority.Template);
                panel.SetValue(InfoStatusPanel.VTitleFontWeightProperty, FontWeight.Bold, BindingPriority.Template);
                panel.SetValue(InfoStatusPanel.VTitleForegroundProperty, new ImmutableSolidColorBrush(uint.MaxValue), BindingPriority.Template);
                panel.SetValue(InfoStatusPanel.VTitleTextProperty, StringsFertil.Atual, BindingPriority.Template);
                panel.SetValue(InfoStatusPanel.VTitleVerticalAlignmentProperty, VerticalAlignment.Center, BindingPriority.Template);
                panel.SetValue(InfoStatusPanel.VWidthProperty, 120d, BindingPriority.Template);

                // Carousel shows one StackPanel page at a time; the pages added below are its
                // items, in the order they are added.
                var carousel = new Carousel();
                carousel.BeginInit();
                panel.Items.Add(carousel);
                context.PushParent(carousel);
                carousel.Name = "PART_Paginas";
                context.AvaloniaNameScope.Register("PART_Paginas", carousel);
                // The composite holds a single PageSlide, so switching pages is a 500 ms
                // horizontal slide.
                var transition = new CompositePageTransition();
                transition.PageTransitions.Add(new PageSlide
                {
                    Orientation = PageSlide.SlideAxis.Horizontal,
                    Duration = TimeSpan.FromMilliseconds(500)
                });
                carousel.SetValue(Carousel.PageTransitionProperty, transition, BindingPriority.Template);

                // The four pages differ only in this property info, which becomes the middle step
                // of each card's binding path in AddTime.
                AddPage(context, carousel, XamlIlHelpers.TempoAtualProperty());
                AddPage(context, carousel, XamlIlHelpers.TempoDoDiaProperty());
                AddPage(context, carousel, XamlIlHelpers.TempoDispositivoProperty());
                AddPage(context, carousel, XamlIlHelpers.TempoTrabalhoProperty());

                context.PopParent();
                carousel.EndInit();
                context.PopParent();
                ((ISupportInitialize)root).EndInit();
                return root;
            }

            /// <summary>
            /// Resolves a resource by key for one target property. The target is set first so the
            /// extension knows which property it is resolving for, and it is reset to null so later
            /// ProvideValue calls never see a stale target.
            /// </summary>
            private static object StaticResource(XamlIlContext.Context<Avalonia.Styling.Styles> context, string key, AvaloniaProperty target)
            {
                var extension = new StaticResourceExtension(key);
                context.ProvideTargetProperty = target;
                object value = extension.ProvideValue(context);
                context.ProvideTargetProperty = null;
                return value;
            }

            /// <summary>
            /// Builds one carousel page: a vertical StackPanel with 16 of spacing holding three
            /// cards. With 90-high cards this is 3 × 90 + 2 × 16 = 302 tall.
            /// </summary>
            private static void AddPage(XamlIlContext.Context<Avalonia.Styling.Styles> context, Carousel carousel, IPropertyInfo times)
            {
                var page = new StackPanel();
                page.BeginInit();
                carousel.Items.Add(page);
                context.PushParent(page);
                page.SetValue(StackPanel.SpacingProperty, 16d, BindingPriority.Template);

                // Each card gets the same times object but a different final property. Only the
                // first card uses a distinct background, and the lambdas let one card layout host
                // either a Path or a PathIcon.
                AddCard(context, page, 0xFF007798u, content => AddPath(context, content, "Play"), times, XamlIlHelpers.TempoTrabalhandoProperty());
                AddCard(context, page, 0xFF040404u, content => AddPath(context, content, "Pause"), times, XamlIlHelpers.TempoParadoProperty());
                AddCard(context, page, 0xFF040404u, content => AddPathIcon(context, content, "VaiVolta"), times, XamlIlHelpers.TempoManobraProperty());

                context.PopParent();
                page.EndInit();
            }

            /// <summary>
            /// Builds a fixed 304 × 90 rounded Border whose child is a horizontal StackPanel;
            /// addIcon must add exactly the icon element to that panel, and AddTime then appends
            /// the text.
            /// </summary>
            private static void AddCard(XamlIlContext.Context<Avalonia.Styling.Styles> context, StackPanel page, uint background, Action<StackPanel> addIcon, IPropertyInfo times, IPropertyInfo time)
            {
                var card = new Border();
                card.BeginInit();
                page.Children.Add(card);
                context.PushParent(card);
                card.SetValue(Layoutable.WidthProperty, 304d, BindingPriority.Template);
                card.SetValue(Layoutable.HeightProperty, 90d, BindingPriority.Template);
                card.SetValue(Layoutable.HorizontalAlignmentProperty, HorizontalAlignment.Stretch, BindingPriority.Template);
                card.SetValue(Border.BackgroundProperty, new ImmutableSolidColorBrush(background), BindingPriority.Template);
                card.SetValue(Border.CornerRadiusProperty, new CornerRadius(8d), BindingPriority.Template);

                // The inner panel centers its content horizontally, so the icon and the text stay
                // together in the middle of the card whatever the text's width.
                var content = new StackPanel();
                content.BeginInit();
                card.Child = content;
                context.PushParent(content);
                content.SetValue(Layoutable.HorizontalAlignmentProperty, HorizontalAlignment.Center, BindingPriority.Template);
                content.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal, BindingPriority.Template);
                content.SetValue(StackPanel.SpacingProperty, 12d, BindingPriority.Template);

                // The icon is added before the text, so in the horizontal stack it sits to the
                // text's left.
                addIcon(content);
                AddTime(context, content, times, time);

                context.PopParent();
                content.EndInit();
                // Two pops are needed here because both the Border and its inner StackPanel were
                // pushed.
                context.PopParent();
                card.EndInit();
            }

            /// <summary>
            /// Adds a 40 × 40 Path whose geometry comes from the resource named by iconKey. The
            /// shape is colored through Fill.
            /// </summary>
            private static void AddPath(XamlIlContext.Context<Avalonia.Styling.Styles> context, StackPanel content, string iconKey)
            {
                var path = new Path();
                path.BeginInit();
                content.Children.Add(path);
                context.PushParent(path);
                path.SetValue(Layoutable.WidthProperty, 40d, BindingPriority.Template);
                path.SetValue(Layoutable.HeightProperty, 40d, BindingPriority.Template);
                path.SetValue(Layoutable.MarginProperty, new Thickness(0d, 2d, 0d, 0d), BindingPriority.Template);
                path.SetValue(Layoutable.VerticalAlignmentProperty, VerticalAlignment.Center, BindingPriority.Template);
                // Path.Data is resolved through StaticResource and applied with a dynamic setter,
                // since the resolved resource is typed as object.
                XamlDynamicSetters.SetPathData(path, BindingPriority.Template, StaticResource(context, iconKey, Path.DataProperty));
                path.SetValue(Shape.FillProperty, new ImmutableSolidColorBrush(uint.MaxValue), BindingPriority.Template);
                context.PopParent();
                path.EndInit();
            }

            /// <summary>
            /// Adds a 40 × 40 PathIcon with the same layout as AddPath. It differs in that its
            /// geometry is set on PathIcon.Data, its color on Foreground rather than Fill, and it
            /// has an extra right margin of 10.
            /// </summary>
            private static void AddPathIcon(XamlIlContext.Context<Avalonia.Styling.Styles> context, StackPanel content, string iconKey)
            {
                var icon = new PathIcon();
                icon.BeginInit();
                content.Children.Add(icon);
                context.PushParent(icon);
                icon.SetValue(Layoutable.WidthProperty, 40d, BindingPriority.Template);
                icon.SetValue(Layoutable.HeightProperty, 40d, BindingPriority.Template);
                icon.SetValue(Layoutable.MarginProperty, new Thickness(0d, 2d, 10d, 0d), BindingPriority.Template);
                icon.SetValue(Layoutable.VerticalAlignmentProperty, VerticalAlignment.Center, BindingPriority.Template);
                XamlDynamicSetters.SetPathIconData(icon, BindingPriority.Template, StaticResource(context, iconKey, PathIcon.DataProperty));
                icon.SetValue(TemplatedControl.ForegroundProperty, new ImmutableSolidColorBrush(uint.MaxValue), BindingPriority.Template);
                context.PopParent();
                icon.EndInit();
            }

            /// <summary>
            /// Adds the bold 32-point text for one card and binds its Text to a value reached from
            /// the templated parent.
            /// </summary>
            private static void AddTime(XamlIlContext.Context<Avalonia.Styling.Styles> context, StackPanel content, IPropertyInfo times, IPropertyInfo time)
            {
                var text = new TextBlock();
                text.BeginInit();
                content.Children.Add(text);
                context.PushParent(text);
                text.SetValue(Layoutable.HorizontalAlignmentProperty, HorizontalAlignment.Center, BindingPriority.Template);
                text.SetValue(Layoutable.VerticalAlignmentProperty, VerticalAlignment.Center, BindingPriority.Template);
                text.SetValue(TextBlock.FontSizeProperty, 32d, BindingPriority.Template);
                text.SetValue(TextBlock.FontWeightProperty, FontWeight.Bold, BindingPriority.Template);
                text.SetValue(TextBlock.ForegroundProperty, new ImmutableSolidColorBrush(uint.MaxValue), BindingPriority.Template);

                // The path reads the templated parent's ModeloControlador Avalonia property, then
                // times, then time, with the last two read through property-change notification. A
                // change at any step updates the text.
                var extension = new CompiledBindingExtension(new CompiledBindingPathBuilder()
                    .TemplatedParent()
                    .Property(InfoTempoFertil.ModeloControladorProperty, PropertyInfoAccessorFactory.CreateAvaloniaPropertyAccessor)
                    .Property(times, PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)
                    .Property(time, PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)
                    .Build());
                // The bound value passes through this converter before display, so the text shows
                // the converter's output rather than the raw value.
                extension.Converter = ConvertersFertil.SecondToHourToStringConverter;
                // OneWay means the TextBlock never writes back into the model.
                extension.Mode = BindingMode.OneWay;
                // ProvideValue needs the target property to build the binding. It is cleared
                // afterwards, as in StaticResource, and the binding is attached explicitly with
                // Bind.
                context.ProvideTargetProperty = TextBlock.TextProperty;
                CompiledBinding binding = extension.ProvideValue(context);
                context.ProvideTargetProperty = null;
                text.Bind(TextBlock.TextProperty, binding);

                context.PopParent();
                text.EndInit();
            }
        }
    }
}
