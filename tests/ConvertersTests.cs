using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using Avalonia.Headless.XUnit;
using Avalonia.Media;
using Avalonia.Media.Immutable;
using Solribex.Maquina.Controladores.ControladorFertil.Apresentacao.Converters;
using Solribex.Mathematics.Model.Dimensions.Mass;
using Xunit;

namespace Testes;

public class ConvertersTests
{
    /// <summary>
    /// The band limits are inclusive: ±5 is still green and -10 is still yellow. Only beyond ±10,
    /// as with 10.1, does it turn red.
    /// </summary>
    [Theory]
    [InlineData(5f, "#FF76FD9E")]
    [InlineData(-5f, "#FF76FD9E")]
    [InlineData(7.5f, "#FFFFC140")]
    [InlineData(-10f, "#FFFFC140")]
    [InlineData(10.1f, "#FFFF575D")]
    public void CorDaDosePeloDesvio(float desvio, string cor)
    {
        var pincel = (ISolidColorBrush)new ConvertFloatToColor().Convert(desvio, typeof(IBrush), null, CultureInfo.InvariantCulture);
        Assert.Equal(Color.Parse(cor), pincel.Color);
    }

    [Fact]
    public void CorDaDoseSemValorFloatEVermelha()
    {
        // Only a float is read as a deviation. A double of the same size gives red.
        var pincel = (ISolidColorBrush)new ConvertFloatToColor().Convert(1.0, typeof(IBrush), null, CultureInfo.InvariantCulture);
        Assert.Equal(Color.Parse("#FF575D"), pincel.Color);
    }

    [Fact]
    public void KgVoltaComOValorDigitadoEmQualquerCultura()
    {
        var conversor = new ConverterKgToString();
        var cultura = CultureInfo.CurrentCulture;
        try
        {
            // pt-BR uses a comma as the decimal separator. The converter still writes and reads a
            // dot, so the text does not depend on culture. An empty text reads back as Zero.
            CultureInfo.CurrentCulture = new CultureInfo("pt-BR");
            var texto = conversor.Convert(new Kilogram(1.5f), typeof(string), null!, CultureInfo.CurrentCulture);
            Assert.Equal("1.5", texto);
            Assert.Equal(new Kilogram(1.5f), conversor.ConvertBack(texto, typeof(Kilogram), null!, CultureInfo.CurrentCulture));
            Assert.Equal(Kilogram.Zero, conversor.ConvertBack("", typeof(Kilogram), null!, CultureInfo.CurrentCulture));
        }
        finally
        {
            CultureInfo.CurrentCulture = cultura;
        }
    }

    [Fact]
    public void BoolEscolheACor()
    {
        var conversor = new ConvertBoolToColor { ColorForTrue = new ImmutableSolidColorBrush(0xFF7B9E66u), ColorForFalse = new ImmutableSolidColorBrush(0x75CE2733u) };
        Assert.Same(conversor.ColorForTrue, conversor.Convert(true, typeof(IBrush), null, CultureInfo.InvariantCulture));
        Assert.Same(conversor.ColorForFalse, conversor.Convert(false, typeof(IBrush), null, CultureInfo.InvariantCulture));
    }

    [Fact]
    public void InteiroDigitadoComSeparadorDecimal()
    {
        // Only the digits before the separator are kept, so "12,5" gives 12.
        Assert.Equal(12, new ConvertIntToString().ConvertBack("12,5", typeof(int), null!, CultureInfo.InvariantCulture));
    }

    [AvaloniaFact]
    public void PrimeirosItensSeguemAFonteSemPrenderAsColecoesLargadas()
    {
        var fonte = new ObservableCollection<int> { 1, 2, 3, 4 };
        var conversor = new TakeItemsConverter();
        // The parameter is the count as text. The result follows the source live, so inserting 0
        // at the front gives [0, 1, 2].
        var itens = (IList)conversor.Convert(fonte, typeof(object), "3", CultureInfo.InvariantCulture);
        fonte.Insert(0, 0);
        Assert.Equal([0, 1, 2], itens.Cast<int>());

        // Largar builds the view in its own frame, so no local here keeps it alive. If it survives
        // the collections, the source is holding it.
        var largada = Largar(conversor, fonte);
        GC.Collect();
        GC.WaitForPendingFinalizers();
        GC.Collect();
        Assert.False(largada.IsAlive);
    }

    /// <summary>
    /// Without NoInlining, the result could stay reachable from this method's frame and the check
    /// would prove nothing.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static WeakReference Largar(TakeItemsConverter conversor, ObservableCollection<int> fonte) =>
        new(conversor.Convert(fonte, typeof(object), "3", CultureInfo.InvariantCulture));
}
