/*
 * Wraps a templated InfoStatusPanel named PART_Panel and re-raises its Expanded and Unexpanded
 * notifications as bubbling routed events of this control, so ancestors can react without reaching
 * into the template. OnApplyTemplate finds the panel and moves both subscriptions onto it. It must
 * run before the forwarding or the pointer handling work. A pointer press on the control collapses
 * the panel. A ModeloControladorFertil model is exposed as a styled property.
 */
using System;

using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Input;
using Avalonia.Interactivity;

using Solribex.Apresentacao.Avalonia.Expanders;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao.Cadastro;
using Solribex.Validation;

namespace Solribex.Maquina.Controladores.ControladorFertil.Apresentacao.Componentes
{
    public class InfoDoseFertil1P : TemplatedControl
    {
        /// <summary>
        /// Styled property holding the model. Bindings default to one-way, so values flow into the
        /// control and are never pushed back to the source. The class itself never reads the value.
        /// </summary>
        public static readonly StyledProperty<ModeloControladorFertil> ModeloControladorProperty =
           AvaloniaProperty.Register<InfoDoseFertil1P, ModeloControladorFertil>(nameof(ModeloControlador), defaultBindingMode: Avalonia.Data.BindingMode.OneWay);

        /// <summary>
        /// Bubbling routing means the event fires on this control first and then on each ancestor
        /// in turn.
        /// </summary>
        public static readonly RoutedEvent<RoutedEventArgs> ExpandedEvent =
           RoutedEvent.Register<InfoDoseFertil1P, RoutedEventArgs>(nameof(Expanded), RoutingStrategies.Bubble);

        public static readonly RoutedEvent<RoutedEventArgs> UnexpandedEvent =
           RoutedEvent.Register<InfoDoseFertil1P, RoutedEventArgs>(nameof(Unexpanded), RoutingStrategies.Bubble);

        private InfoStatusPanel? panel;

        /// <summary>
        /// The accessors store handlers in the routed-event system rather than in a delegate field,
        /// so RaiseEvent reaches them.
        /// </summary>
        public event EventHandler<RoutedEventArgs>? Expanded
        {
            add => AddHandler(ExpandedEvent, value);
            remove => RemoveHandler(ExpandedEvent, value);
        }

        public event EventHandler<RoutedEventArgs>? Unexpanded
        {
            add => AddHandler(UnexpandedEvent, value);
            remove => RemoveHandler(UnexpandedEvent, value);
        }
        public ModeloControladorFertil ModeloControlador
        {
            get => GetValue(ModeloControladorProperty);
            set => SetValue(ModeloControladorProperty, value);
        }

        protected override void OnApplyTemplate(TemplateAppliedEventArgs e)
        {
            base.OnApplyTemplate(e);

            // A template can be applied more than once. Detaching from the previous panel first
            // stops the old instance from still forwarding events to this control.
            if (this.panel is not null)
            {
                this.panel.Expanded -= this.Panel1_Expanded;
                this.panel.Unexpanded -= this.Panel1_Unexpanded;
            }

            this.panel = e.NameScope.Find<InfoStatusPanel>("PART_Panel");

            Verify.Operation(this.panel != null, nameof(this.panel), "O template nao foi encontrado");

            if (this.panel is not null)
            {
                this.panel.Expanded += this.Panel1_Expanded;
                this.panel.Unexpanded += this.Panel1_Unexpanded;
            }
        }

        protected override void OnPointerPressed(PointerPressedEventArgs e)
        {
            // Any press that reaches this control collapses the panel. The field must already be
            // set by OnApplyTemplate.
            this.panel!.IsExpanded = false;
        }

        private void Panel1_Expanded(object? sender, RoutedEventArgs e)
        {
            this.RaiseEvent(new RoutedEventArgs(ExpandedEvent));
        }

        private void Panel1_Unexpanded(object? sender, RoutedEventArgs e)
        {
            this.RaiseEvent(new RoutedEventArgs(UnexpandedEvent));
        }
    }
}
