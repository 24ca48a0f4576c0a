// Stand-in for the maker's control library Solribex.Apresentacao.Avalonia (written from its callers).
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
/// A text box with a description label drawn small on its top border (it takes no height of its own);
/// <see cref="VText"/> is the text (TwoWay by default).
/// </summary>
public class VTextBoxWithLabel : TextBoxProperties
{
    public static readonly StyledProperty<string?> VTextProperty =
        AvaloniaProperty.Register<VTextBoxWithLabel, string?>(nameof(VText), defaultBindingMode: BindingMode.TwoWay);

    public string? VText { get => GetValue(VTextProperty); set => SetValue(VTextProperty, value); }

    protected override void AoMudarTexto(string? texto) => SetCurrentValue(VTextProperty, texto);

    protected override void OnApplyTemplate(TemplateAppliedEventArgs e)
    {
        base.OnApplyTemplate(e);
        if (e.NameScope.Find<TextBlock>("PART_Descricao") is not { } descricao)
            return;
        descricao.Margin = new Thickness(14, 0, 0, -Math.Ceiling(descricao.FontSize * 1.25));
        descricao.VerticalAlignment = VerticalAlignment.Top;
        descricao.Padding = new Thickness(4, 0);
        descricao.HorizontalAlignment = HorizontalAlignment.Left;
        descricao.ZIndex = 1;
        descricao.RenderTransformOrigin = RelativePoint.TopLeft;
        descricao.RenderTransform = new TransformGroup { Children = { new ScaleTransform(0.6, 0.6), new TranslateTransform(0, -17) } };
    }

    protected override void OnPropertyChanged(AvaloniaPropertyChangedEventArgs change)
    {
        base.OnPropertyChanged(change);
        if (change.Property == VTextProperty)
            VTextClaro = VText;
    }
}
