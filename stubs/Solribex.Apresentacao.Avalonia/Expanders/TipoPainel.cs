// Stand-in for the maker's control library Solribex.Apresentacao.Avalonia (written from its callers).
namespace Solribex.Apresentacao.Avalonia.Expanders;

/// <summary>How an <see cref="InfoStatusPanel"/> behaves.</summary>
public enum TipoPainel
{
    /// <summary>Starts closed.</summary>
    Padrao,

    /// <summary>Starts closed (its owner slides its pages).</summary>
    Deslizante,

    /// <summary>Starts closed.</summary>
    Expansivel,

    /// <summary>Starts open.</summary>
    Expanded,
}
