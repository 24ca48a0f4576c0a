// Stand-in for the maker's control library Solribex.Apresentacao.Avalonia (written from its callers).
using System.Globalization;
using System.Numerics;
using Avalonia;
using Avalonia.Data;

namespace Solribex.Apresentacao.Avalonia.Inputs.TextBoxTypes.NumericNullTextBoxes;

/// <summary>
/// A box for a number that may be empty: what is typed is parsed into <see cref="ValorNumerico"/>
/// (null when empty), and <see cref="ValorNumerico"/> is shown as text.
/// </summary>
public abstract class NumericNullTextBox<T> : TextBoxProperties where T : struct, INumber<T>
{
    public static readonly StyledProperty<T?> ValorNumericoProperty =
        AvaloniaProperty.Register<NumericNullTextBox<T>, T?>(nameof(ValorNumerico), defaultBindingMode: BindingMode.TwoWay);

    public T? ValorNumerico { get => GetValue(ValorNumericoProperty); set => SetValue(ValorNumericoProperty, value); }

    /// <summary>Whether a decimal separator ('.' or ',') may be typed.</summary>
    protected abstract bool Decimais { get; }

    protected override void AoMudarTexto(string? texto)
    {
        texto ??= "";
        var filtrado = FiltrarNumero(texto, Decimais);
        if (filtrado != texto)
            VTextClaro = filtrado;
        else if (Ler(texto, out var valor))
            SetCurrentValue(ValorNumericoProperty, valor);
    }

    protected override void OnPropertyChanged(AvaloniaPropertyChangedEventArgs change)
    {
        base.OnPropertyChanged(change);
        if (change.Property == ValorNumericoProperty && !(Ler(VTextClaro ?? "", out var atual) && atual == ValorNumerico))
            VTextClaro = ValorNumerico?.ToString(null, CultureInfo.CurrentCulture) ?? "";
    }

    private bool Ler(string texto, out T? valor)
    {
        valor = null;
        if (texto.Length == 0)
            return true;
        if (!T.TryParse(texto, Decimais ? NumberStyles.Float : NumberStyles.Integer, CultureInfo.CurrentCulture, out var lido))
            return false;
        valor = lido;
        return true;
    }
}
