// Stand-in da biblioteca de controles do fabricante Solribex.Apresentacao.Avalonia (escrita a partir do uso).
using System.Globalization;

namespace Solribex.Apresentacao.Avalonia.Converters;

/// <summary>Valores comuns dos conversores.</summary>
public static class Estaticos
{
    /// <summary>A cultura en-US: '.' como separador decimal.</summary>
    public static CultureInfo CultureInfoUsa { get; } = CultureInfo.GetCultureInfo("en-US");
}
