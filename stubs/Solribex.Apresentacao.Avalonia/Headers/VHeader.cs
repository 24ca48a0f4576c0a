// Stand-in da biblioteca de controles do fabricante Solribex.Apresentacao.Avalonia (escrita a partir do uso).
using System;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Controls.Shapes;
using Avalonia.Controls.Templates;
using Avalonia.Input;
using Avalonia.Layout;
using Avalonia.Media;

namespace Solribex.Apresentacao.Avalonia.Headers;

/// <summary>
/// A barra de cima da tela: à esquerda uma parte de largura <see cref="VIconsPartWidth"/> com o ícone
/// do fabricante (<see cref="VButtonIconTwo"/>) num fundo tocável, depois o texto da tela (<see cref="VFirstText"/>).
/// </summary>
public class VHeader : TemplatedControl
{
    public static readonly StyledProperty<Geometry?> VButtonIconTwoProperty = AvaloniaProperty.Register<VHeader, Geometry?>(nameof(VButtonIconTwo));
    public static readonly StyledProperty<IBrush?> VButtonIconTwoForegroundProperty = AvaloniaProperty.Register<VHeader, IBrush?>(nameof(VButtonIconTwoForeground));
    public static readonly StyledProperty<IBrush?> VButtonNormalBackgroundProperty = AvaloniaProperty.Register<VHeader, IBrush?>(nameof(VButtonNormalBackground));
    public static readonly StyledProperty<IBrush?> VButtonPressedBackgroundProperty = AvaloniaProperty.Register<VHeader, IBrush?>(nameof(VButtonPressedBackground));
    public static readonly StyledProperty<double> VButtonSolribexHeightProperty = AvaloniaProperty.Register<VHeader, double>(nameof(VButtonSolribexHeight), 50);
    public static readonly StyledProperty<string?> VFirstTextProperty = AvaloniaProperty.Register<VHeader, string?>(nameof(VFirstText));
    public static readonly StyledProperty<IBrush?> VHeaderBackgroundProperty = AvaloniaProperty.Register<VHeader, IBrush?>(nameof(VHeaderBackground));
    public static readonly StyledProperty<double> VIconsPartWidthProperty = AvaloniaProperty.Register<VHeader, double>(nameof(VIconsPartWidth), 264);
    public static readonly StyledProperty<bool> VIsFirstTextVisibleProperty = AvaloniaProperty.Register<VHeader, bool>(nameof(VIsFirstTextVisible), true);
    public static readonly StyledProperty<bool> VIsSecondTextVisibleProperty = AvaloniaProperty.Register<VHeader, bool>(nameof(VIsSecondTextVisible), true);
    public static readonly StyledProperty<double> VTextsFontSizeProperty = AvaloniaProperty.Register<VHeader, double>(nameof(VTextsFontSize), 32);
    public static readonly StyledProperty<FontWeight> VTextsFontWeightProperty = AvaloniaProperty.Register<VHeader, FontWeight>(nameof(VTextsFontWeight), FontWeight.Medium);
    public static readonly StyledProperty<IBrush?> VTextsForegroundProperty = AvaloniaProperty.Register<VHeader, IBrush?>(nameof(VTextsForeground));
    public static readonly StyledProperty<double> VTextsWidthProperty = AvaloniaProperty.Register<VHeader, double>(nameof(VTextsWidth), double.NaN);

    private Border? fundo;
    private Border? botao;
    private Path? icone;
    private TextBlock? texto;
    private bool pressionado;

    static VHeader()
    {
        TemplateProperty.OverrideDefaultValue<VHeader>(new FuncControlTemplate<VHeader>((_, escopo) =>
        {
            var icone = new Path { Name = "PART_Icone", Stretch = Stretch.Uniform, HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Center };
            var botao = new Border { Name = "PART_Botao", Child = icone };
            var texto = new TextBlock { Name = "PART_Texto", VerticalAlignment = VerticalAlignment.Center, TextTrimming = TextTrimming.CharacterEllipsis };
            Grid.SetColumn(texto, 1);
            var fundo = new Border
            {
                Name = "PART_Fundo",
                Child = new Grid { ColumnDefinitions = new ColumnDefinitions("Auto,Auto,*"), Children = { botao, texto } },
            };
            foreach (var parte in new Control[] { icone, botao, texto, fundo })
                escopo.Register(parte.Name!, parte);
            return fundo;
        }));
    }

    public Geometry? VButtonIconTwo { get => GetValue(VButtonIconTwoProperty); set => SetValue(VButtonIconTwoProperty, value); }
    public IBrush? VButtonIconTwoForeground { get => GetValue(VButtonIconTwoForegroundProperty); set => SetValue(VButtonIconTwoForegroundProperty, value); }
    public IBrush? VButtonNormalBackground { get => GetValue(VButtonNormalBackgroundProperty); set => SetValue(VButtonNormalBackgroundProperty, value); }
    public IBrush? VButtonPressedBackground { get => GetValue(VButtonPressedBackgroundProperty); set => SetValue(VButtonPressedBackgroundProperty, value); }
    public double VButtonSolribexHeight { get => GetValue(VButtonSolribexHeightProperty); set => SetValue(VButtonSolribexHeightProperty, value); }
    public string? VFirstText { get => GetValue(VFirstTextProperty); set => SetValue(VFirstTextProperty, value); }
    public IBrush? VHeaderBackground { get => GetValue(VHeaderBackgroundProperty); set => SetValue(VHeaderBackgroundProperty, value); }
    public double VIconsPartWidth { get => GetValue(VIconsPartWidthProperty); set => SetValue(VIconsPartWidthProperty, value); }
    public bool VIsFirstTextVisible { get => GetValue(VIsFirstTextVisibleProperty); set => SetValue(VIsFirstTextVisibleProperty, value); }

    /// <summary>Se mostra um segundo texto; este cabeçalho não o tem, então nada muda.</summary>
    public bool VIsSecondTextVisible { get => GetValue(VIsSecondTextVisibleProperty); set => SetValue(VIsSecondTextVisibleProperty, value); }

    public double VTextsFontSize { get => GetValue(VTextsFontSizeProperty); set => SetValue(VTextsFontSizeProperty, value); }
    public FontWeight VTextsFontWeight { get => GetValue(VTextsFontWeightProperty); set => SetValue(VTextsFontWeightProperty, value); }
    public IBrush? VTextsForeground { get => GetValue(VTextsForegroundProperty); set => SetValue(VTextsForegroundProperty, value); }
    public double VTextsWidth { get => GetValue(VTextsWidthProperty); set => SetValue(VTextsWidthProperty, value); }

    protected override void OnApplyTemplate(TemplateAppliedEventArgs e)
    {
        base.OnApplyTemplate(e);
        if (botao is not null)
        {
            botao.PointerPressed -= Pressionar;
            botao.PointerReleased -= Soltar;
        }
        fundo = e.NameScope.Find<Border>("PART_Fundo");
        botao = e.NameScope.Find<Border>("PART_Botao");
        icone = e.NameScope.Find<Path>("PART_Icone");
        texto = e.NameScope.Find<TextBlock>("PART_Texto");
        if (botao is not null)
        {
            botao.PointerPressed += Pressionar;
            botao.PointerReleased += Soltar;
        }
        Atualizar();
    }

    protected override void OnPropertyChanged(AvaloniaPropertyChangedEventArgs change)
    {
        base.OnPropertyChanged(change);
        if (change.Property.OwnerType == typeof(VHeader))
            Atualizar();
    }

    private void Pressionar(object? sender, PointerPressedEventArgs e)
    {
        pressionado = true;
        Atualizar();
    }

    private void Soltar(object? sender, PointerReleasedEventArgs e)
    {
        pressionado = false;
        Atualizar();
    }

    private void Atualizar()
    {
        if (fundo is null || botao is null || icone is null || texto is null)
            return;
        fundo.Background = VHeaderBackground;
        botao.Width = VIconsPartWidth;
        botao.Background = (pressionado ? VButtonPressedBackground : null) ?? VButtonNormalBackground ?? Brushes.Transparent;
        icone.Data = VButtonIconTwo;
        icone.Fill = VButtonIconTwoForeground;
        icone.Height = VButtonSolribexHeight;
        texto.Text = VFirstText;
        texto.IsVisible = VIsFirstTextVisible;
        texto.Width = VTextsWidth;
        texto.FontSize = VTextsFontSize;
        texto.FontWeight = VTextsFontWeight;
        texto.Foreground = VTextsForeground;
    }
}
