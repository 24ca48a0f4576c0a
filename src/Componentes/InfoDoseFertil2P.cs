/*
 * Wraps two template parts: an InfoStatusPanel (PART_Panel) and a Carousel (PART_Paginas). The
 * panel's Expanded and Unexpanded notifications are re-raised as bubbling routed events of this
 * control. Its ProximaPaginaEvent moves the carousel to the next page, wrapping to the first, and
 * then sets the panel's title and both icons to match the page now shown. OnApplyTemplate finds
 * both parts and moves the panel subscriptions, so it must run before any of this works. A pointer
 * press collapses the panel, and a ModeloControladorFertil model is exposed as a one-way styled
 * property.
 */
using System;

using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Media;

using Solribex.Apresentacao.Avalonia.Expanders;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao.Cadastro;
using Solribex.Validation;

namespace Solribex.Maquina.Controladores.ControladorFertil.Apresentacao.Componentes
{
    public class InfoDoseFertil2P : TemplatedControl
    {
        /// <summary>
        /// The class itself never reads this value; bindings default to one-way, so nothing is
        /// written back to the source.
        /// </summary>
        public static readonly StyledProperty<ModeloControladorFertil> ModeloControladorProperty =
           AvaloniaProperty.Register<InfoDoseFertil2P, ModeloControladorFertil>(nameof(ModeloControlador), defaultBindingMode: Avalonia.Data.BindingMode.OneWay);

        /// <summary>
        /// Both events bubble: they fire on this control and then on each ancestor.
        /// </summary>
        public static readonly RoutedEvent<RoutedEventArgs> ExpandedEvent =
           RoutedEvent.Register<InfoDoseFertil2P, RoutedEventArgs>(nameof(Expanded), RoutingStrategies.Bubble);

        public static readonly RoutedEvent<RoutedEventArgs> UnexpandedEvent =
           RoutedEvent.Register<InfoDoseFertil2P, RoutedEventArgs>(nameof(Unexpanded), RoutingStrategies.Bubble);

        /// <summary>
        /// Set only in OnApplyTemplate. The pointer handler and the page handler both depend on it.
        /// </summary>
        private InfoStatusPanel? panel;
        /// <summary>
        /// Its SelectedIndex is the only page state. The panel header is derived from it each time
        /// the page changes.
        /// </summary>
        private Carousel? paginas;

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

            // Removing all three handlers from the previous panel keeps a reapplied template from
            // leaving the old panel still driving this control.
            if (this.panel is not null)
            {
                this.panel.Expanded -= this.Panel1_Expanded;
                this.panel.Unexpanded -= this.Panel1_Unexpanded;
                this.panel.ProximaPaginaEvent -= this.Panel_ProximaPaginaEvent;

            }

            this.panel = e.NameScope.Find<InfoStatusPanel>("PART_Panel");
            // Both parts are looked up by name, so the template must define elements with exactly
            // these names and types.
            this.paginas = e.NameScope.Find<Carousel>("PART_Paginas");

            Verify.Operation(this.panel != null, nameof(this.panel), "O template nao foi encontrado");
            Verify.Operation(this.paginas != null, nameof(this.paginas), "O template nao foi encontrado");

            if (this.panel is not null)
            {
                this.panel.Expanded += this.Panel1_Expanded;
                this.panel.Unexpanded += this.Panel1_Unexpanded;
                this.panel.ProximaPaginaEvent += this.Panel_ProximaPaginaEvent;
            }
        }

        protected override void OnPointerPressed(PointerPressedEventArgs e)
        {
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

        /// <summary>
        /// Moves forward one page with wrap-around. With three items, index 0 goes to 1, 1 goes to
        /// 2, and 2 goes to 0 because 2 + 1 &gt;= 3. An index of -1 (nothing selected) goes to 0.
        /// The header then follows the new index.
        /// </summary>
        private void Panel_ProximaPaginaEvent(object? sender, RoutedEventArgs e)
        {
            // With no items, the wrap below would still set SelectedIndex to 0, so an empty
            // carousel is left alone.
            if (this.panel is null || this.paginas is null || this.paginas.Items.Count == 0)
                return;

            // trocar pagina
            if (this.paginas.SelectedIndex + 1 >= this.paginas.Items.Count)
                this.paginas.SelectedIndex = 0;
            else
                this.paginas.SelectedIndex += 1;

            // The header is chosen by position, not by page content. The item order in
            // PART_Paginas must therefore match these cases: 0 uses DosesKgHa and IconeBalde, 1
            // uses RPM and IconeRpm, 2 uses Tanque and IconeTanque.
            switch (paginas.SelectedIndex)
            {
                case 0:     // Rendimento
                    this.panel.VTitleText = StringsFertil.DosesKgHa;
                    // FindResource looks in this control's resources, then its ancestors', then
                    // the application's. A missing key, or one that is not a StreamGeometry,
                    // throws instead of leaving the panel with a null icon.
                    this.panel.VExpandedIcon = (this.FindResource("IconeBalde") as StreamGeometry) ?? throw new InvalidOperationException("IconeBalde resource not found");
                    this.panel.VIcon = (this.FindResource("IconeBalde") as StreamGeometry) ?? throw new InvalidOperationException("IconeBalde resource not found");
                    break;
                case 1:     // RPM
                    this.panel.VTitleText = "RPM";
                    this.panel.VExpandedIcon = (this.FindResource("IconeRpm") as StreamGeometry) ?? throw new InvalidOperationException("IconeRpm resource not found");
                    this.panel.VIcon = (this.FindResource("IconeRpm") as StreamGeometry) ?? throw new InvalidOperationException("IconeRpm resource not found");
                    break;
                case 2: // Tanque
                    this.panel.VTitleText = StringsFertil.Tanque;
                    this.panel.VExpandedIcon = (this.FindResource("IconeTanque") as StreamGeometry) ?? throw new InvalidOperationException("IconeTanque resource not found");
                    this.panel.VIcon = (this.FindResource("IconeTanque") as StreamGeometry) ?? throw new InvalidOperationException("IconeTanque resource not found");
                    break;
                // Reached only when the carousel holds more than three items; those extra pages
                // reuse the header of page 0.
                default:    // Rendimento
                    this.panel.VTitleText = StringsFertil.DosesKgHa;
                    this.panel.VExpandedIcon = (this.FindResource("IconeBalde") as StreamGeometry) ?? throw new InvalidOperationException("IconeBalde resource not found");
                    this.panel.VIcon = (this.FindResource("IconeBalde") as StreamGeometry) ?? throw new InvalidOperationException("IconeBalde resource not found");
                    break;
            }
        }
    }
}
