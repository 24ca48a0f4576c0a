// Stand-in da biblioteca de grandezas do fabricante (Solribex.Mathematics): só as grandezas e membros usados.
namespace Solribex.Mathematics.Model.Dimensions.Mass
{
    public readonly record struct Kilogram(float Value)
    {
        public static Kilogram Zero => new(0);
    }
}

namespace Solribex.Mathematics.Model.Dimensions.Area
{
    public readonly record struct Hectare(float Value);
}

namespace Solribex.Mathematics.Model.Dimensions.Speed
{
    public readonly record struct KilometrePerHour(float Value);
}
