// Stand-in for the maker's control library Solribex.Apresentacao.Avalonia (written from its callers).
using System.Globalization;
using Avalonia;
using Avalonia.Data;

namespace Solribex.Apresentacao.Avalonia.Inputs.TextBoxTypes.NumericNullTextBoxes;

/// <summary>
/// A box for a whole number that may be empty: what is typed is parsed into <see cref="ValorNumerico"/>
/// (null when empty), and <see cref="ValorNumerico"/> is shown as text.
/// </summary>
public class IntegerNumericNullTextBox : TextBoxProperties
{
    public static readonly StyledProperty<int?> ValorNumericoProperty =
        AvaloniaProperty.Register<IntegerNumericNullTextBox, int?>(nameof(ValorNumerico), defaultBindingMode: BindingMode.TwoWay);

    public int? ValorNumerico { get => GetValue(ValorNumericoProperty); set => SetValue(ValorNumericoProperty, value); }

    protected override void AoMudarTexto(string? texto)
    {
        texto ??= "";
        var filtrado = FiltrarNumero(texto, decimais: false);
        if (filtrado != texto)
            VTextClaro = filtrado;
        else if (Ler(texto, out var valor))
            SetCurrentValue(ValorNumericoProperty, valor);
    }

    protected override void OnPropertyChanged(AvaloniaPropertyChangedEventArgs change)
    {
        base.OnPropertyChanged(change);
        if (change.Property == ValorNumericoProperty && !(Ler(VTextClaro ?? "", out var atual) && atual == ValorNumerico))
            VTextClaro = ValorNumerico?.ToString(CultureInfo.InvariantCulture) ?? "";
    }

    private static bool Ler(string texto, out int? valor)
    {
        valor = null;
        if (texto.Length == 0)
            return true;
        if (!int.TryParse(texto, NumberStyles.Integer, CultureInfo.InvariantCulture, out var lido))
            return false;
        valor = lido;
        return true;
    }
}
