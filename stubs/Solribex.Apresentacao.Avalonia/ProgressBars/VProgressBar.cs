// Stand-in da biblioteca de controles do fabricante Solribex.Apresentacao.Avalonia (escrita a partir do uso).
using System;
using System.Globalization;
using System.Windows.Input;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Controls.Templates;
using Avalonia.Layout;
using Avalonia.Media;

namespace Solribex.Apresentacao.Avalonia.ProgressBars;

/// <summary>
/// ProgressBar desenhada como caixa arredondada (Background, BorderBrush, BorderThickness, CornerRadius)
/// cheia de Foreground até o valor, com o percentual escrito por cima em <see cref="VTextForeground"/>
/// se <c>ShowProgressText</c>.
/// </summary>
public class VProgressBar : ProgressBar
{
    public static readonly StyledProperty<IBrush?> VTextForegroundProperty = AvaloniaProperty.Register<VProgressBar, IBrush?>(nameof(VTextForeground));

    private TextBlock? texto;

    static VProgressBar()
    {
        TemplateProperty.OverrideDefaultValue<VProgressBar>(new FuncControlTemplate<VProgressBar>((dono, escopo) =>
        {
            var indicador = new Border
            {
                Name = "PART_Indicator",
                HorizontalAlignment = HorizontalAlignment.Left,
                [!Border.BackgroundProperty] = dono[!ForegroundProperty],
                [!Border.CornerRadiusProperty] = dono[!CornerRadiusProperty],
            };
            var texto = new TextBlock { Name = "PART_Texto", HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Center };
            escopo.Register(indicador.Name, indicador);
            escopo.Register(texto.Name, texto);
            return new Border
            {
                ClipToBounds = true,
                [!Border.BackgroundProperty] = dono[!BackgroundProperty],
                [!Border.BorderBrushProperty] = dono[!BorderBrushProperty],
                [!Border.BorderThicknessProperty] = dono[!BorderThicknessProperty],
                [!Border.CornerRadiusProperty] = dono[!CornerRadiusProperty],
                Child = new Panel { Children = { indicador, texto } },
            };
        }));
    }

    public VProgressBar()
    {
        StopCommand = new Parar(this);
    }

    /// <summary>A cor do texto do percentual.</summary>
    public IBrush? VTextForeground { get => GetValue(VTextForegroundProperty); set => SetValue(VTextForegroundProperty, value); }

    /// <summary>Para a animação contínua (indeterminada) da barra.</summary>
    public ICommand StopCommand { get; }

    protected override Type StyleKeyOverride => typeof(VProgressBar);

    protected override void OnApplyTemplate(TemplateAppliedEventArgs e)
    {
        base.OnApplyTemplate(e);
        texto = e.NameScope.Find<TextBlock>("PART_Texto");
        Atualizar();
    }

    protected override void OnPropertyChanged(AvaloniaPropertyChangedEventArgs change)
    {
        base.OnPropertyChanged(change);
        if (change.Property == ValueProperty || change.Property == MinimumProperty || change.Property == MaximumProperty
            || change.Property == ShowProgressTextProperty || change.Property == VTextForegroundProperty
            || change.Property == FontSizeProperty || change.Property == FontWeightProperty)
            Atualizar();
    }

    private void Atualizar()
    {
        if (texto is null)
            return;
        var faixa = Maximum - Minimum;
        var percentual = faixa <= 0 ? 0 : (Value - Minimum) / faixa * 100;
        texto.Text = percentual.ToString("0", CultureInfo.InvariantCulture) + "%";
        texto.IsVisible = ShowProgressText;
        texto.FontSize = FontSize;
        texto.FontWeight = FontWeight;
        if (VTextForeground is null)
            texto.ClearValue(TextBlock.ForegroundProperty);
        else
            texto.Foreground = VTextForeground;
    }

    private sealed class Parar(VProgressBar barra) : ICommand
    {
        public event EventHandler? CanExecuteChanged
        {
            add { }
            remove { }
        }

        public bool CanExecute(object? parameter) => true;

        public void Execute(object? parameter) => barra.IsIndeterminate = false;
    }
}
