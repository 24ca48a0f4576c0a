/*
 * Binds a Kilogram to text and back using the invariant culture. Convert shows the numeric Value
 * and passes any other type through. ConvertBack parses a float into a new Kilogram, and returns
 * Kilogram.Zero for null, non-string, empty or unparsable input.
 */
using Avalonia.Data.Converters;
using System;
using System.Globalization;
using Solribex.Mathematics.Model.Dimensions.Area;
using Solribex.Mathematics.Model.Dimensions.Mass;
using Solribex.Mathematics.Model.Dimensions.Speed;

namespace Solribex.Maquina.Controladores.ControladorFertil.Apresentacao.Converters
{
    public class ConverterKgToString : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return string.Empty;
            // This is an exact type check, so any other type, a plain float included, is returned
            // unchanged.
            if (value.GetType() != typeof(Kilogram))
                return value;
            Kilogram kg = (Kilogram)value;
            return kg.Value.ToString(CultureInfo.InvariantCulture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null || value.GetType() != typeof(System.String) || string.IsNullOrEmpty((String)value))
            {
                return Kilogram.Zero;
            }
            string kilograma = (string)value;

            // The invariant culture takes only a dot as the decimal separator, and
            // NumberStyles.Float allows no group separators. So "2,5" fails to parse and gives
            // Kilogram.Zero.
            if (float.TryParse(kilograma, NumberStyles.Float, CultureInfo.InvariantCulture, out var number))
            {               
                return  new Kilogram(number);
            }
            return Kilogram.Zero;

        }
    }
}
