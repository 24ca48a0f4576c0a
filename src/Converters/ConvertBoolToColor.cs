using System;
using System.Globalization;
using Avalonia.Data.Converters;
using Avalonia.Media;

namespace Solribex.Maquina.Controladores.ControladorFertil.Apresentacao.Converters
{
    // Pinta com ColorForTrue quando o valor é verdadeiro e com ColorForFalse quando não é.
    public class ConvertBoolToColor : IValueConverter
    {
        public IBrush? ColorForTrue { get; set; }

        public IBrush? ColorForFalse { get; set; }

        /// <summary>
        /// Only a boxed true selects ColorForTrue. False, null and non-bool values all get
        /// ColorForFalse.
        /// </summary>
        public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture) => value is true ? ColorForTrue : ColorForFalse;

        /// <summary>
        /// One-way only.
        /// </summary>
        public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
