/*
 * Wraps a templated InfoStatusPanel and a Carousel of pages for fertilizer target info, and relays
 * the panel's expand and collapse as this control's own bubbling routed events. When the panel
 * asks for the next page, the carousel advances and wraps around, and the panel title is set to
 * match the page reached. OnApplyTemplate must run before any of this works, because it locates
 * both template parts and wires the panel's events to the handlers.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Interactivity;
using Avalonia.Layout;
using Avalonia.Media;
using Avalonia.Media.Imaging;
using Avalonia.Metadata;
using System;
using Solribex.Apresentacao.Avalonia.Expanders;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao.Cadastro;
using Solribex.Validation;

namespace Solribex.Maquina.Controladores.ControladorFertil.Apresentacao.Componentes;

public class InfoMetaFertil3P : TemplatedControl
{
    /// <summary>
    /// Binds OneWay by default. No code in this class reads it; the value is only stored and
    /// exposed.
    /// </summary>
    public static readonly StyledProperty<ModeloControladorFertil?> ModeloControladorProperty =
        AvaloniaProperty.Register<InfoMetaFertil3P, ModeloControladorFertil?>(nameof(ModeloControlador), defaultValue: null, false, Avalonia.Data.BindingMode.OneWay);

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

    public static readonly RoutedEvent<RoutedEventArgs> ExpandedEvent = 
        RoutedEvent.Register<InfoMetaFertil3P, RoutedEventArgs>(nameof(Expanded), RoutingStrategies.Bubble);
    public static readonly RoutedEvent<RoutedEventArgs> UnexpandedEvent = 
        RoutedEvent.Register<InfoMetaFertil3P, RoutedEventArgs>(nameof(Unexpanded), RoutingStrategies.Bubble);

    public ModeloControladorFertil? ModeloControlador
    {
        get { return GetValue(ModeloControladorProperty); }
        set { SetValue(ModeloControladorProperty, value); }
    }

    private InfoStatusPanel? panel;
    private Carousel? paginas;
    protected override void OnApplyTemplate(TemplateAppliedEventArgs e)
    {
        base.OnApplyTemplate(e);

        // Detaches handlers from a panel found by an earlier template application, so a replaced
        // template's panel no longer drives this control's carousel or events.
        if (panel is not null)
        {
            panel.Expanded -= Panel1_Expanded;
            panel.Unexpanded -= Panel1_Unexpanded;
            panel.ProximaPaginaEvent -= Panel_ProximaPaginaEvent;
        }
        panel = e.NameScope.Find<InfoStatusPanel>("PART_Panel");
        paginas = e.NameScope.Find<Carousel>("PART_Paginas");
        Verify.Operation(panel is not null, nameof(panel), "O template nao foi encontrado");
        Verify.Operation(paginas is not null, nameof(paginas), "O template nao foi encontrado");
         
        if (panel is not null)
        {
            panel.Expanded += Panel1_Expanded;
            panel.Unexpanded += Panel1_Unexpanded;
            panel.ProximaPaginaEvent += Panel_ProximaPaginaEvent;
        }
    }

    private void Panel1_Expanded(object? sender, RoutedEventArgs e)
    {
        // Re-raised from this control so that listeners above it see the event with this control
        // as the source, under InfoMetaFertil3P's own event identity.
        this.RaiseEvent(new RoutedEventArgs(ExpandedEvent));
    }

    private void Panel1_Unexpanded(object? sender, RoutedEventArgs e)
    {
        this.RaiseEvent(new RoutedEventArgs(UnexpandedEvent));
    }

    private void Panel_ProximaPaginaEvent(object? sender, RoutedEventArgs e)
    {
        if (panel is null || paginas is null)
            return;
        if (paginas.Items.Count == 0)
            return;


        // Wraps around: with 3 pages and SelectedIndex 2, the test 2+1<3 fails, so the selection
        // returns to 0. An unselected carousel at -1 moves to 0.
        if (paginas.SelectedIndex + 1 < paginas.Items.Count)
            paginas.SelectedIndex++;
        else
            paginas.SelectedIndex = 0;

        // Page indexes are compared with PartesMetaFertil values cast to int, so the template's
        // page order must follow that enum. Any other index leaves the current title unchanged.
        switch (paginas.SelectedIndex)
        {
            case (int)PartesMetaFertil.Doses:
                panel.VTitleText = StringsFertil.Doses;
                break;
            case (int)PartesMetaFertil.Tanque:
                panel.VTitleText = StringsFertil.Tanque;
                break;
            case (int)PartesMetaFertil.Produto:
                panel.VTitleText = StringsFertil.Produto;
                break;
            default:
                break;
        }
    }
}
