// Stand-in for the maker's control library Solribex.Apresentacao.Avalonia (written from its callers).
using Avalonia.Interactivity;

namespace Solribex.Apresentacao.Avalonia.Buttons;

/// <summary>The arguments of a <see cref="VButton"/>'s <c>Click</c> (a <see cref="RoutedEventArgs"/>).</summary>
public class ClickEventArgs : RoutedEventArgs
{
    public ClickEventArgs(RoutedEvent? routedEvent = null)
        : base(routedEvent)
    {
    }
}
