/*
 * Builds the content of a confirmation popup and a data template for the calibration view. Build_9
 * returns a rounded panel with a title, a wrapped message and a "no" and a "yes" button. Both
 * buttons take their Command from the CloseDialogCommand of the element named "NovoTeste", so
 * either one closes that dialog. Only the "yes" button also calls the root view's NovoTesteClick.
 * Build_10 returns a template whose controls are built later by Build_11.
 */
using System;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Documents;
using Avalonia.Data;
using Avalonia.Layout;
using Avalonia.Markup.Xaml.MarkupExtensions;
using Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings;
using Avalonia.Media;
using Avalonia.Media.Immutable;
using Solribex.Apresentacao.Avalonia.Buttons;
using Solribex.Apresentacao.Avalonia.PopUp.DialogHostComp;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao;

namespace Solribex.Maquina.Controladores.ControladorFertil.Apresentacao;

public partial class ApresentacaoCalibracao : UserControl
{
    private partial class XamlClosure_2
    {
        /// <summary>
        /// The returned Border is the popup body, and every control in it is new on each call. Each
        /// button gets its own binding instance from BindingFecharDialogo.
        /// </summary>
        public static object Build_9(IServiceProvider e)
        {
            // The context p is shared by the local binding helper and the Click hookup. It gives
            // them the name scope used to find "NovoTeste" and the root object that owns
            // NovoTesteClick.
            var p = CreateContext(e);

            // Resolves the path "NovoTeste".CloseDialogCommand against the name scope at the time
            // of each call. Calling it once per button gives each button a separate binding.
            CompiledBinding BindingFecharDialogo()
            {
                var extensao = new CompiledBindingExtension(new CompiledBindingPathBuilder()
                    .ElementName(p.AvaloniaNameScope, "NovoTeste")
                    .Property(DialogHost.CloseDialogCommandProperty, PropertyInfoAccessorFactory.CreateAvaloniaPropertyAccessor)
                    .Build());
                // ProvideValue reads the target property from the context, so it is set to
                // Button.CommandProperty just before the call.
                p.ProvideTargetProperty = Button.CommandProperty;
                var binding = extensao.ProvideValue(p);
                // Cleared again so later uses of the same context do not still see
                // Button.CommandProperty as their target.
                p.ProvideTargetProperty = null;
                return binding;
            }

            var titulo = new TextBlock
            {
                FontSize = 38d,
                FontWeight = FontWeight.SemiBold,
                Foreground = new ImmutableSolidColorBrush(uint.MaxValue),
                HorizontalAlignment = HorizontalAlignment.Center,
                Margin = new Thickness(0d, 0d, 0d, 24d)
            };
            titulo.Inlines!.Add(new Run { Text = StringsFertil.PopupSalvarTitle });
            // The plain space string goes between the two runs, so the title reads as the
            // localized text, a space, then "!".
            titulo.Inlines.Add(" ");
            titulo.Inlines.Add(new Run { Text = "!" });

            var botaoNao = new VButton
            {
                VText = StringsFertil.OperacaoPopUpDoseNao,
                Height = 70d,
                Margin = new Thickness(0d, 0d, 32d, 0d),
                VCornerRadius = new CornerRadius(8d, 8d, 8d, 8d),
                VFontSize = 32d,
                VNormalBackground = new ImmutableSolidColorBrush(uint.MaxValue),
                VNormalForeground = new ImmutableSolidColorBrush(4278190080u),
                VPressedBackground = new ImmutableSolidColorBrush(4282627803u),
                VPressedForeground = new ImmutableSolidColorBrush(4278190080u),
                VTextHorizontalAlignment = HorizontalAlignment.Center,
                VTextVerticalAlignment = VerticalAlignment.Center,
                Width = 350d
            };
            // The "no" button only closes the dialog and runs no handler of its own.
            botaoNao.Bind(Button.CommandProperty, BindingFecharDialogo());

            var botaoSim = new VButton
            {
                VText = StringsFertil.Sim,
                Height = 70d,
                VCornerRadius = new CornerRadius(8d, 8d, 8d, 8d),
                VFontSize = 32d,
                VNormalBackground = new ImmutableSolidColorBrush(4284343551u),
                VNormalForeground = new ImmutableSolidColorBrush(4278190080u),
                VPressedBackground = new ImmutableSolidColorBrush(4282627803u),
                VPressedForeground = new ImmutableSolidColorBrush(4278190080u),
                VTextHorizontalAlignment = HorizontalAlignment.Center,
                VTextVerticalAlignment = VerticalAlignment.Center,
                Width = 350d
            };
            // Avalonia's Button raises Click before it runs its Command. NovoTesteClick therefore
            // runs first. If it marks the event handled, the close command is skipped.
            botaoSim.Click += p.RootObject.NovoTesteClick;
            botaoSim.Bind(Button.CommandProperty, BindingFecharDialogo());

            // The fixed 860 by 313 size does not change with the length of the localized strings.
            // The message wraps inside that width instead of widening the panel.
            return new Border
            {
                Background = new ImmutableSolidColorBrush(4279242768u),
                CornerRadius = new CornerRadius(12d, 12d, 12d, 12d),
                Height = 313d,
                Width = 860d,
                Child = new StackPanel
                {
                    VerticalAlignment = VerticalAlignment.Center,
                    Children =
                    {
                        titulo,
                        new TextBlock
                        {
                            Text = StringsFertil.PopupNovoText,
                            FontSize = 32d,
                            Foreground = new ImmutableSolidColorBrush(uint.MaxValue),
                            HorizontalAlignment = HorizontalAlignment.Center,
                            Margin = new Thickness(0d, 0d, 0d, 36.5d),
                            TextAlignment = TextAlignment.Center,
                            TextWrapping = TextWrapping.Wrap
                        },
                        new StackPanel
                        {
                            HorizontalAlignment = HorizontalAlignment.Center,
                            Orientation = Orientation.Horizontal,
                            Children =
                            {
                                botaoNao,
                                botaoSim
                            }
                        }
                    }
                }
            };
        }


        /// <summary>
        /// Marked unsafe because it takes a function pointer to Build_11.
        /// </summary>
        public static unsafe object Build_10(IServiceProvider e)
        {
            var p = CreateContext(e);
            var template = new Avalonia.Markup.Xaml.Templates.DataTemplate();
            // The template is pushed as the current parent while its content factory is created.
            // It is popped straight after, so the parent stack stays balanced for the caller.
            p.PushParent(template);
            // Build_11 runs only when the template is used to make controls, and it is handed this
            // context each time.
            template.Content = global::Avalonia.Markup.Xaml.XamlIl.Runtime.XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<Avalonia.Controls.Control>((IntPtr)(delegate*<IServiceProvider, object>)&Build_11, p);
            p.PopParent();
            return template;
        }
    }
}
