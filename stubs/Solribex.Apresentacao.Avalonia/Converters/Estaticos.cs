// Stand-in for the maker's control library Solribex.Apresentacao.Avalonia (written from its callers).
using System.Globalization;

namespace Solribex.Apresentacao.Avalonia.Converters;

/// <summary>Shared values of the converters.</summary>
public static class Estaticos
{
    /// <summary>The en-US culture: '.' as decimal separator.</summary>
    public static CultureInfo CultureInfoUsa { get; } = CultureInfo.GetCultureInfo("en-US");
}
