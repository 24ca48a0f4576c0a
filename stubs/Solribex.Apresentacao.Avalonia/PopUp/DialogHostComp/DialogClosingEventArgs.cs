// Stand-in for the maker's control library Solribex.Apresentacao.Avalonia (written from its callers).
using System;

namespace Solribex.Apresentacao.Avalonia.PopUp.DialogHostComp;

/// <summary>The arguments of <see cref="DialogHost.DialogClosing"/>.</summary>
public class DialogClosingEventArgs : EventArgs
{
}
