// Stand-in for the maker's control library Solribex.Apresentacao.Avalonia (written from its callers).
namespace Solribex;

/// <summary>The "no output" type argument of <c>UserControl&lt;TModelo, TEntrada, Void&gt;</c>.</summary>
public readonly struct Void
{
}
