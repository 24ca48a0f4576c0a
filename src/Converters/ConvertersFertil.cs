/*
 * Collects stateless binding converters as static members. They cover null and zero tests,
 * number-to-text formatting, status and priority colours, unit-to-float reads, time spans as clock
 * text, and byte arrays to bitmaps. Most are built once in static initialisers and reused.
 * TanquesSelecionado is an expression-bodied property, so it builds a new converter on every read.
 * HexToColor is the helper the priority background converter uses to turn its hex strings into
 * colours.
 */
using Avalonia.Media;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Avalonia.Data.Converters;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao.Base;
using Solribex.Maquina.Cadastro.ServicoAplicacao.DominioControlador.ModuloFertil.Sensores;
using Solribex.Mathematics.Model.Dimensions.Area;
using Avalonia.Media.Imaging;
using System.Security.Cryptography;
using Solribex.Framework.Infraestrutura.Tratamentos.Categorias;
using Solribex.Mathematics.Model.Dimensions.Mass;
using Solribex.Mathematics.Model.Dimensions.Speed;
using static System.Net.Mime.MediaTypeNames;
using Avalonia.Media.TextFormatting;

namespace Solribex.Maquina.Controladores.ControladorFertil.Apresentacao.Converters
{
    public static class ConvertersFertil
    {
        public static FuncValueConverter<DadosTanqueProdutos?, bool> TanquesSelecionado => new FuncValueConverter<DadosTanqueProdutos?, bool>(tanque => tanque != null);
        /// <summary>
        /// Accepts an optional leading '#' followed by RRGGBB, with alpha forced to 255, or by
        /// AARRGGBB. Any other length throws ArgumentException, and non-hex digits make
        /// Convert.ToByte throw.
        /// </summary>
        private static Avalonia.Media.Color HexToColor(string hex)
        {
            hex = hex.TrimStart('#');
            byte a = 255;
            byte r;
            byte g;
            byte b;

            if (hex.Length == 6)
            {
                r = Convert.ToByte(hex.Substring(0, 2), 16);
                g = Convert.ToByte(hex.Substring(2, 2), 16);
                b = Convert.ToByte(hex.Substring(4, 2), 16);
            }
            else if (hex.Length == 8)
            {
                // In the eight-digit form alpha comes first, so "80FF0000" gives A=128.
                a = Convert.ToByte(hex.Substring(0, 2), 16);
                r = Convert.ToByte(hex.Substring(2, 2), 16);
                g = Convert.ToByte(hex.Substring(4, 2), 16);
                b = Convert.ToByte(hex.Substring(6, 2), 16);
            }
            else
            {
                throw new ArgumentException("Invalid hex color format. Must be 6 or 8 characters long.");
            }

            return Avalonia.Media.Color.FromArgb(a, r, g, b);
        }
        // Converte um float para string sem casas decimais quando o valor é inteiro e com duas casas caso contrário
        public static readonly FuncValueConverter<float, string> TrimDecimalZeros =
       new(v => v % 1f == 0 ? v.ToString("0", System.Globalization.CultureInfo.CurrentCulture) : v.ToString("0.00", System.Globalization.CultureInfo.CurrentCulture));
        // Converte dois valores em percentual.
        // Usado para calcular o percentual do progresso referente ao tamanho da tela
        public static readonly FuncMultiValueConverter<object, double> Percentual =
       new FuncMultiValueConverter<object, double>(values =>
       {
           // Needs at least two values: arr[0] is the part and arr[1] the whole. Any extra values
           // are ignored.
           var arr = values.ToArray();
           if (arr.Length < 2)
               return 0;

           // Both values must be IConvertible, so numbers and numeric strings qualify. A string
           // that cannot be read throws inside the try and yields 0. For example, 30 and 120 give
           // 25.
           if (arr[0] is IConvertible a && arr[1] is IConvertible b)
           {
               try
               {
                   double valueA = System.Convert.ToDouble(a, CultureInfo.InvariantCulture);
                   double valueB = System.Convert.ToDouble(b, CultureInfo.InvariantCulture);
                   // A zero whole returns 0 instead of infinity or NaN.
                   if (valueB == 0)
                       return 0;
                   return (valueA / valueB) * 100;
               }
               catch
               {
                   return 0;
               }
           }
           return 0;
       });

        // Modifica a cor em relação aos valores recebidos
        public static readonly FuncValueConverter<CorStatus, Avalonia.Media.IBrush> CorStatusBrush =
              new(status => status switch
         {
             CorStatus.Normal => Avalonia.Media.Brush.Parse("#75CE27"),
             CorStatus.Alerta => Avalonia.Media.Brush.Parse("#FFC140"),
             _ => Avalonia.Media.Brush.Parse("#FF575D")
         });

        // Limita a quantidade de sensores dinâmicos
        public static readonly FuncValueConverter<IEnumerable<SensoresFertil>?, IEnumerable<SensoresFertil>?> MaxThreeItems = new(items => items?.Take(3));
        
        public static FuncValueConverter<object, bool?> ObjectIsNull { get; } = new(valor =>
        {
            return valor == null;
        });

        public static FuncValueConverter<object, bool?> ObjectIsNotNull { get; } = new(valor =>
        {
            return valor != null;
        });

        // Converters de cor para alarmes
        public static FuncValueConverter<string, Avalonia.Media.IBrush> PrioridadeToBackgroundConverter { get; } = new(name =>
        {
            // Null, and any text that matches none of the three priority names, gets a transparent
            // background.
            if (name == null)
            {
                return Avalonia.Media.Brushes.Transparent;
            }

            // Matching uses ordinal, case-sensitive string equality against StringsFertil, checked
            // in the order high, medium, low.
            if (name == StringsFertil.AltaPrioridade)
            {
                // 🔴 vermelho
                var color = HexToColor("#E20613");
                // The colour from HexToColor is rebuilt component by component into a
                // SolidColorBrush at opacity 1.
                return new Avalonia.Media.SolidColorBrush(
                    new Avalonia.Media.Color(color.A, color.R, color.G, color.B), 1);
            }
            else if (name == StringsFertil.MediaPrioridade)
            {
                // 🟡 amarelo
                var color = HexToColor("#FFC140");
                return new Avalonia.Media.SolidColorBrush(
                    new Avalonia.Media.Color(color.A, color.R, color.G, color.B), 1);
            }
            else if (name == StringsFertil.BaixaPrioridade)
            {
                // 🟢 verde
                var color = HexToColor("#76FD9E");
                return new Avalonia.Media.SolidColorBrush(
                   new Avalonia.Media.Color(color.A, color.R, color.G, color.B), 1);
            }

            return Avalonia.Media.Brushes.Transparent;
        });

        /// <summary>
        /// Null gives a transparent foreground. The high-priority name gets white, and every other
        /// string, unknown ones included, gets black.
        /// </summary>
        public static FuncValueConverter<string, Avalonia.Media.IBrush> PrioridadeToForegroundConverter { get; } = new(name =>
        {
            if (name == null)
            {
                return Avalonia.Media.Brushes.Transparent;
            }

            return name == StringsFertil.AltaPrioridade ? Avalonia.Media.Brushes.White : Avalonia.Media.Brushes.Black;
        });

        // Converter de int? para string
        public static FuncValueConverter<int?, string?> IntNullToStringConverter { get; } = new(num =>
        {
            // Null becomes an empty string, and numbers use invariant formatting.
            return num?.ToString(CultureInfo.InvariantCulture) ?? string.Empty;
        });

        public static FuncValueConverter<float?, string?> FloatNullToStringConverter { get; } = new(num =>
        {
            // Rounds to two decimals and then formats with F2, so 3.456 shows "3.46" and 2 shows
            // "2.00". Null gives an empty string.
            return num is null ? string.Empty : MathF.Round(num.Value, 2).ToString("F2", CultureInfo.InvariantCulture);
        });

        public static FuncValueConverter<float, string?> FloatToStringConverter { get; } = new(num =>
        {
            // Unlike the nullable variant, this uses no fixed digits: 2.5 shows "2.5" and 2.456
            // shows "2.46".
            return MathF.Round(num, 2).ToString(CultureInfo.InvariantCulture);
        });

        public static FuncValueConverter<float, bool> FloatToBoolEqualConverter { get; } = new(num =>
        {
            // Uses exact equality: -0 counts as zero, while NaN and tiny nonzero values do not.
            return num == 0;
        });
        public static FuncValueConverter<float, bool> FloatToBoolUnequalConverter { get; } = new(num =>
        {
            // This is the exact complement of the converter above, so NaN gives true.
            return !(num == 0);
        });

        // Converte um float em ha/h
        public static FuncValueConverter<float?, string?> HactarPorHoraConverter { get; } = new(num =>
        {   
            // ha/h = ha/s => (kg/s)/(m2/s) * 10.000 => (100g/s)/(m2/s) * 10.000 => (1000g/s)/(10.000m2/s) * 10.000 =>
            // => (1000g/s)/(10.000m2/s) * 10.000 => (1000g/s)/(1m2/s) => (gramas por hectare)/1
            if (num != null)
            {
                // The net effect is division by 10, so 25 becomes "2.50 ha/h".
                return $"{((float)num * 1000 / 10000).ToString("F2", CultureInfo.InvariantCulture)} ha/h";
            }

            // Null yields "0 ha/h", without the two decimals that non-null values get.
            return $"{(0).ToString()} ha/h";
        });

        // Converte um valor em hectares para texto
        public static FuncValueConverter<Hectare?, string?> HactarConverter { get; } = new(num =>
        {
            // num.Value is the Hectare and its Value is the number. Null gives "0 ha" with no
            // decimals.
            if (num != null)
            {
                return $"{num.Value.Value.ToString("F2", CultureInfo.InvariantCulture)} ha";
            }

            return $"{(0).ToString()} ha";
        });
        
        public static FuncValueConverter<byte[]?, Bitmap?> MemoryStreamToBitmapConverter { get; } = new(data =>
        {
            // A new MemoryStream and Bitmap are created on each conversion. Null data gives no
            // image.
            return data != null ? new Bitmap(new MemoryStream(data)) : null;
        });

        public static FuncValueConverter<KilometrePerHour?, float?> KilometerPerHourToFloatConverter { get; } = new(num =>
        {
            // Null becomes 0 rather than null, so the target always receives a number.
            return num != null ? new float?(num.Value.Value) : new float?(0);
        });

        public static FuncValueConverter<KilometrePerHour?, float?> KilometerPerHourToFloatConverter2 { get; } = new(num =>
        {
            // Casting through int truncates toward zero, so 12.9 km/h gives 12 and -3.7 gives -3.
            return num != null ? new float?((float)(int)num.Value.Value) : new float?(0);
        });

        public static FuncValueConverter<KilometrePerHour?, float?> KilometerPerHourToFloatConverterVelocidadeSimulada { get; } = new(num =>
        {
            if (num != null)
            {
                // For example, 40 km/h is shown as 20.
                var kmH = (num.Value.Value / 2); // dividido por 2 só pra deixar uma velocidade mais aceitável enquanto simulando
                return new float?(kmH);
            }
            else
            {
                return new float?(0);
            }
        });

        public static FuncValueConverter<Kilogram?, float?> KilogramToFloatConverter { get; } = new(num =>
        {
            // The int cast drops the fraction, so 7.8 kg gives 7. Null gives 0.
            return num != null ? new float?((int)num.Value.Value) : new float?(0);
        });

        /// <summary>
        /// Splits seconds into hours, minutes and whole seconds as HH:MM:SS, padding any part below
        /// 10 with a leading zero. Hours are not capped at 24, so 90061 s gives "25:01:01".
        /// </summary>
        public static FuncValueConverter<float?, string?> SecondToHourToStringConverter { get; } = new(num =>
        {
            if(num != null)
            {
                var snum = num.Value;

                // 1 hour = 3600 seconds
                var h = (int)(snum / 3600);
                // The float remainder keeps the fraction until the final int cast drops it, so
                // 3725.9 gives "01:02:05".
                snum %= 3600;

                // 1 minute = 60 seconds
                var m = (int)(snum / 60);
                snum %= 60;

                var s = (int)snum;

                var hs = (h < 10) ? $"0{h}" : $"{h}";
                var ms = (m < 10 )? $"0{m}":$"{m}";
                var ss = (s < 10) ?$"0{s}" : $"{s}";

                return ($"{hs}:{ms}:{ss}");
            }
            else
                return $"00:00:00";
        });
        /// <summary>
        /// True for any non-null value, zero included.
        /// </summary>
        public static FuncValueConverter<float?, bool> FloatToBoolConverter { get; } = new(num =>
        {
            if (num != null)
            {
                return true;
            }
            else
                return false;
        });

        /// <summary>
        /// Uses the same hour and minute split as SecondToHourToStringConverter but prints HHhMMm.
        /// Leftover seconds are dropped, so 3725 s gives "01h02m".
        /// </summary>
        public static FuncValueConverter<float?, string?> SecondToHourToStringNewConverter { get; } = new(num =>
        {
            if (num != null)
            {
                var snum = num.Value;

                // 1 hour = 3600 seconds
                var h = (int)(snum / 3600);
                // Without this remainder the minutes would include the whole hours, and 3725 s
                // would show 62 minutes.
                snum %= 3600;

                // 1 minute = 60 seconds
                var m = (int)(snum / 60);

                var hs = (h < 10) ? $"0{h}" : $"{h}";
                var ms = (m < 10) ? $"0{m}" : $"{m}";
                

                return ($"{hs}h{ms}m");
            }
            else
                return $"00h00m";
        });

        /// <summary>
        /// Copies the ARGB bytes of a System.Drawing.Color into an Avalonia colour at brush opacity
        /// 1. Null gives a transparent brush.
        /// </summary>
        public static FuncValueConverter<System.Drawing.Color?, Avalonia.Media.IBrush> ColorToIbrushConverter { get; } = new(num =>
        {
            if (num != null)
            {
                return new Avalonia.Media.SolidColorBrush(
                    new Avalonia.Media.Color(num.Value.A, num.Value.R, num.Value.G, num.Value.B), 1);
            }
            else
                return Avalonia.Media.Brushes.Transparent;
        });

    }
}
