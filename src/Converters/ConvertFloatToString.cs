/*
 * Binds numbers to text and back. Convert formats a float or double with Estaticos.CultureInfoUsa
 * and returns any other non-null value unchanged. ConvertBack reads text into a float rounded to
 * three decimals, and returns 0 for anything it cannot read.
 */
using Avalonia.Data.Converters;
using System;
using System.Globalization;
using System.Security.Cryptography.X509Certificates;
using Solribex.Apresentacao.Avalonia.Converters;

namespace Solribex.Maquina.Controladores.ControladorFertil.Apresentacao.Converters
{
    public class ConvertFloatToString : IValueConverter
    {
        public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        {
            if (value == null)
                return string.Empty;

            if (value is float valorFloat)
            {
                var number = valorFloat.ToString(Estaticos.CultureInfoUsa);

                // Any comma the culture produces is turned into a dot, so the output never shows
                // one.
                if (number.Contains(','))
                {
                    number = number.Replace(",", ".");
                }

                return number;
            }
            else if (value is double valorDouble)
            {
                var number = valorDouble.ToString(Estaticos.CultureInfoUsa);

                if (number.Contains(','))
                {
                    number = number.Replace(",", ".");
                }

                return number;
            }

            return value;
        }

        public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
        {
            // Null, non-string or empty input yields 0f instead of failing the binding.
            if (value == null || value.GetType() != typeof(System.String) || string.IsNullOrEmpty((String)value))
            {
                return 0f;
            }
            string numero = (string)value;

            // Commas typed by the user are accepted by turning them into dots before parsing.
            if (numero.Contains(','))
            {
                numero = numero.Replace(",", ".");
            }

            // Parsing goes through decimal and Math.Round, whose default midpoint rule is to-even,
            // before narrowing to float.
            if (decimal.TryParse(numero, NumberStyles.Float, Estaticos.CultureInfoUsa, out var number))
            {
                return (float)Math.Round(number, 3);
            }
            return 0f;
        }
    }
}
