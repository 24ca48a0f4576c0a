// Stand-in da biblioteca de controles do fabricante Solribex.Apresentacao.Avalonia (escrita a partir do uso).
using Avalonia;
using Avalonia.Controls;
using Avalonia.Media;

namespace Solribex.Apresentacao.Avalonia.MarkupExtensions;

/// <summary>
/// Propriedades anexas que dão ícone a um controle (geometria, tamanho, cor, margem e lado);
/// o tema do controle o desenha.
/// </summary>
public sealed class VIcon
{
    public static readonly AttachedProperty<Geometry?> IconProperty = AvaloniaProperty.RegisterAttached<VIcon, Control, Geometry?>("Icon");
    public static readonly AttachedProperty<double> WidthProperty = AvaloniaProperty.RegisterAttached<VIcon, Control, double>("Width", double.NaN);
    public static readonly AttachedProperty<double> HeightProperty = AvaloniaProperty.RegisterAttached<VIcon, Control, double>("Height", double.NaN);
    public static readonly AttachedProperty<IBrush?> ForegroundProperty = AvaloniaProperty.RegisterAttached<VIcon, Control, IBrush?>("Foreground");
    public static readonly AttachedProperty<Thickness> MarginProperty = AvaloniaProperty.RegisterAttached<VIcon, Control, Thickness>("Margin");
    public static readonly AttachedProperty<Dock> PositionProperty = AvaloniaProperty.RegisterAttached<VIcon, Control, Dock>("Position", Dock.Left);

    private VIcon()
    {
    }

    public static Geometry? GetIcon(Control controle) => controle.GetValue(IconProperty);
    public static void SetIcon(Control controle, Geometry? valor) => controle.SetValue(IconProperty, valor);
    public static double GetWidth(Control controle) => controle.GetValue(WidthProperty);
    public static void SetWidth(Control controle, double valor) => controle.SetValue(WidthProperty, valor);
    public static double GetHeight(Control controle) => controle.GetValue(HeightProperty);
    public static void SetHeight(Control controle, double valor) => controle.SetValue(HeightProperty, valor);
    public static IBrush? GetForeground(Control controle) => controle.GetValue(ForegroundProperty);
    public static void SetForeground(Control controle, IBrush? valor) => controle.SetValue(ForegroundProperty, valor);
    public static Thickness GetMargin(Control controle) => controle.GetValue(MarginProperty);
    public static void SetMargin(Control controle, Thickness valor) => controle.SetValue(MarginProperty, valor);
    public static Dock GetPosition(Control controle) => controle.GetValue(PositionProperty);
    public static void SetPosition(Control controle, Dock valor) => controle.SetValue(PositionProperty, valor);
}
