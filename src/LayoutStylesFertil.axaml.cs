/*
 * Builds an Avalonia style set by loading its paired XAML into itself, then passing it to
 * AdicionarModelos.
 */
using System;
using Avalonia.Markup.Xaml;
using Avalonia.Styling;

namespace Solribex.Maquina.Controladores.ControladorFertil.Apresentacao
{
    public class LayoutStylesFertil : Styles
    {
        public LayoutStylesFertil(IServiceProvider sp = null)
        {
            AvaloniaXamlLoader.Load(sp, this);
            // Called after Load, so it receives this instance with the XAML styles already in
            // place.
            CompiledAvaloniaXaml.AvaloniaResources.AdicionarModelos(this);
        }
    }
}
