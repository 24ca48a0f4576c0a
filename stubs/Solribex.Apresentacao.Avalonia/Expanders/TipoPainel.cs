// Stand-in da biblioteca de controles do fabricante Solribex.Apresentacao.Avalonia (escrita a partir do uso).
namespace Solribex.Apresentacao.Avalonia.Expanders;

/// <summary>O modo de um <see cref="InfoStatusPanel"/>.</summary>
public enum TipoPainel
{
    /// <summary>Começa fechado.</summary>
    Padrao,

    /// <summary>Começa fechado (o dono passa as páginas).</summary>
    Deslizante,

    /// <summary>Começa fechado.</summary>
    Expansivel,

    /// <summary>Começa aberto.</summary>
    Expanded,
}
