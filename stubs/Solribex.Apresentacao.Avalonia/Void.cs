// Stand-in da biblioteca de controles do fabricante Solribex.Apresentacao.Avalonia (escrita a partir do uso).
namespace Solribex;

/// <summary>Argumento de tipo "sem saída" de <c>UserControl&lt;TModelo, TEntrada, Void&gt;</c>.</summary>
public readonly struct Void
{
}
