// Stand-in da biblioteca de controles do fabricante Solribex.Apresentacao.Avalonia (escrita a partir do uso).
using System;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Data;
using Avalonia.Layout;
using Avalonia.Media;
using Solribex.Apresentacao.Avalonia.Inputs.TextBoxTypes;

namespace Solribex.Apresentacao.Avalonia.Inputs;

/// <summary>
/// Caixa de texto com uma descrição pequena na borda de cima;
/// <see cref="VText"/> é o texto (TwoWay por padrão).
/// </summary>
public class VTextBoxWithLabel : TextBoxProperties
{
    public static readonly StyledProperty<string?> VTextProperty =
        AvaloniaProperty.Register<VTextBoxWithLabel, string?>(nameof(VText), defaultBindingMode: BindingMode.TwoWay);

    public string? VText { get => GetValue(VTextProperty); set => SetValue(VTextProperty, value); }

    protected override void AoMudarTexto(string? texto) => SetCurrentValue(VTextProperty, texto);

    protected override double EscalaDescricao => 0.6;

    protected override void OnPropertyChanged(AvaloniaPropertyChangedEventArgs change)
    {
        base.OnPropertyChanged(change);
        if (change.Property == VTextProperty)
            VTextClaro = VText;
    }
}
