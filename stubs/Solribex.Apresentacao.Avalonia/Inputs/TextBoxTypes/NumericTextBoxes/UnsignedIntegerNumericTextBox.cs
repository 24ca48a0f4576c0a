// Stand-in da biblioteca de controles do fabricante Solribex.Apresentacao.Avalonia (escrita a partir do uso).
using System.Globalization;
using Avalonia;
using Avalonia.Data;

namespace Solribex.Apresentacao.Avalonia.Inputs.TextBoxTypes.NumericTextBoxes;

/// <summary>
/// Caixa de um inteiro não negativo: o que se digita (só dígitos) é lido em
/// <see cref="ValorNumerico"/> (0 se vazia), e <see cref="ValorNumerico"/> é mostrado como texto.
/// </summary>
public class UnsignedIntegerNumericTextBox : TextBoxProperties
{
    public static readonly StyledProperty<uint> ValorNumericoProperty =
        AvaloniaProperty.Register<UnsignedIntegerNumericTextBox, uint>(nameof(ValorNumerico), defaultBindingMode: BindingMode.TwoWay);

    public uint ValorNumerico { get => GetValue(ValorNumericoProperty); set => SetValue(ValorNumericoProperty, value); }

    protected override void AoMudarTexto(string? texto)
    {
        texto ??= "";
        var filtrado = FiltrarNumero(texto, decimais: false).Replace("-", "");
        if (filtrado != texto)
            VTextClaro = filtrado;
        else if (Ler(texto, out var valor))
            SetCurrentValue(ValorNumericoProperty, valor);
    }

    protected override void OnPropertyChanged(AvaloniaPropertyChangedEventArgs change)
    {
        base.OnPropertyChanged(change);
        if (change.Property == ValorNumericoProperty && !(Ler(VTextClaro ?? "", out var atual) && atual == ValorNumerico))
            VTextClaro = ValorNumerico.ToString(CultureInfo.InvariantCulture);
    }

    private static bool Ler(string texto, out uint valor)
    {
        valor = 0;
        return texto.Length == 0 || uint.TryParse(texto, NumberStyles.None, CultureInfo.InvariantCulture, out valor);
    }
}
