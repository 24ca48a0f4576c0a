// Stand-in da biblioteca de controles do fabricante Solribex.Apresentacao.Avalonia (escrita a partir do uso).
using Avalonia.Interactivity;

namespace Solribex.Apresentacao.Avalonia.Buttons;

/// <summary>Argumentos do <c>Click</c> de um <see cref="VButton"/> (um <see cref="RoutedEventArgs"/>).</summary>
public class ClickEventArgs : RoutedEventArgs
{
    public ClickEventArgs(RoutedEvent? routedEvent = null)
        : base(routedEvent)
    {
    }
}
