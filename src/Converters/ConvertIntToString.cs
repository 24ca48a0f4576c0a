/*
 * Converts between numbers and text for bindings. Ints and doubles are formatted with
 * Estaticos.CultureInfoUsa, and any comma is turned into a dot. Text coming back has its commas
 * replaced too, is parsed as a decimal under the same culture, and is truncated to an int.
 */
using System;

using Avalonia.Data.Converters;

using Solribex.Apresentacao.Avalonia.Converters;

namespace Solribex.Maquina.Controladores.ControladorFertil.Apresentacao.Converters
{
    public class ConvertIntToString : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null source is shown as empty text.
            if(value == null)
                return string.Empty;
            if (value is int valueInt)
            {
                string text = valueInt.ToString(Estaticos.CultureInfoUsa);

                // The swap runs after formatting, so the output never contains a comma, whatever
                // separators that culture produces.
                if (text.Contains(',', StringComparison.InvariantCulture))
                {
                    text = text.Replace(",", ".", StringComparison.InvariantCulture);
                }

                return text;
            }
            if (value is double valueDouble)
            {
                string text = valueDouble.ToString(Estaticos.CultureInfoUsa);

                if (text.Contains(',', StringComparison.InvariantCulture))
                {
                    text = text.Replace(",", ".", StringComparison.InvariantCulture);
                }

                return text;
            }
            // Other types, such as long or decimal, pass through unformatted.
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Null, non-string and empty input all read back as 0.
            if (value == null || value.GetType() != typeof(string) || string.IsNullOrEmpty((string)value))
            {
                return 0;
            }
            string stringValue = (string)value;

            // Accepts a comma typed as the decimal mark. The int cast later drops any fraction
            // toward zero, so a parsed 12.7 gives 12 and -3.9 gives -3.
            if (stringValue.Contains(',', StringComparison.InvariantCulture))
            {
                stringValue = stringValue.Replace(",", ".", StringComparison.InvariantCulture);
            }

            if (decimal.TryParse(stringValue, System.Globalization.NumberStyles.Float, Estaticos.CultureInfoUsa, out decimal numero))
            {
                return (int)numero;
            }
            // Unparseable text also reads back as 0, so it cannot be told apart from a typed zero.
            return 0;
        }
    }
}
