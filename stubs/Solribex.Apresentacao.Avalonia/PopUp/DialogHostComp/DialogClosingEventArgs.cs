// Stand-in da biblioteca de controles do fabricante Solribex.Apresentacao.Avalonia (escrita a partir do uso).
using System;

namespace Solribex.Apresentacao.Avalonia.PopUp.DialogHostComp;

/// <summary>Os argumentos de <see cref="DialogHost.DialogClosing"/>.</summary>
public class DialogClosingEventArgs : EventArgs
{
}
