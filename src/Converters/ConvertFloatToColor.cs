/*
 * Chooses a display brush for a float by its distance from zero, in nested bands: within ±5
 * inclusive, then within ±10 inclusive, then everything else.
 */
using Avalonia.Media;
using Avalonia.Media.Immutable;
using System;
using System.Globalization;

namespace Solribex.Maquina.Controladores.ControladorFertil.Apresentacao.Converters
{
    public class ConvertFloatToColor : Avalonia.Data.Converters.IValueConverter
    {
        public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        {
            // Any input that is not a boxed float, null included, gets the same brush as values
            // beyond ±10.
            if (value is not float valor)
                return Avalonia.Media.Brush.Parse("#FF575D");

            if (valor <= 5 && valor >= -5)
            {
                return Avalonia.Media.Brush.Parse("#76FD9E");
            }

            // Reached only when |valor| > 5. NaN fails every comparison and falls through to the
            // last brush.
            if(valor <= 10 && valor >= -10)
            {
                return Avalonia.Media.Brush.Parse("#ffc140");
            }

            return Avalonia.Media.Brush.Parse("#FF575D");
        }

        public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
