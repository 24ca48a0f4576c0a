// Stand-in da biblioteca de controles do fabricante Solribex.Apresentacao.Avalonia (escrita a partir do uso).
using System.Globalization;
using System.Numerics;
using Avalonia;
using Avalonia.Data;

namespace Solribex.Apresentacao.Avalonia.Inputs.TextBoxTypes.NumericNullTextBoxes;

/// <summary>
/// Caixa de um número que pode ficar vazia: o que se digita é lido em <see cref="ValorNumerico"/>
/// (null se vazia), e <see cref="ValorNumerico"/> é mostrado como texto.
/// </summary>
public abstract class NumericNullTextBox<T> : TextBoxProperties where T : struct, INumber<T>
{
    public static readonly StyledProperty<T?> ValorNumericoProperty =
        AvaloniaProperty.Register<NumericNullTextBox<T>, T?>(nameof(ValorNumerico), defaultBindingMode: BindingMode.TwoWay);

    public T? ValorNumerico { get => GetValue(ValorNumericoProperty); set => SetValue(ValorNumericoProperty, value); }

    /// <summary>Se aceita o separador decimal (o da cultura atual).</summary>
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
