// Stand-in da biblioteca de controles do fabricante Solribex.Apresentacao.Avalonia (escrita a partir do uso).
using System;
using System.Globalization;
using System.Text;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Controls.Templates;
using Avalonia.Layout;
using Avalonia.Media;
using Avalonia.Threading;

namespace Solribex.Apresentacao.Avalonia.Inputs.TextBoxTypes;

/// <summary>
/// As propriedades comuns das caixas de texto do fabricante (os campos <c>XxxProperty</c> são os dos estilos)
/// e a aparência delas: uma descrição (<see cref="VDescriptionText"/>) na borda da caixa. O que se digita é
/// <see cref="VTextClaro"/>; as caixas numéricas leem dele o valor.
/// </summary>
public abstract class TextBoxProperties : TemplatedControl
{
    public static readonly StyledProperty<Thickness> VBorderThicknessProperty = AvaloniaProperty.Register<TextBoxProperties, Thickness>(nameof(VBorderThickness), new Thickness(2));
    public static readonly StyledProperty<Thickness> VBorderThicknessFocusProperty = AvaloniaProperty.Register<TextBoxProperties, Thickness>(nameof(VBorderThicknessFocus), new Thickness(4));
    public static readonly StyledProperty<double> VContentFontSizeProperty = AvaloniaProperty.Register<TextBoxProperties, double>(nameof(VContentFontSize), 32);
    public static readonly StyledProperty<FontWeight> VContentFontWeightProperty = AvaloniaProperty.Register<TextBoxProperties, FontWeight>(nameof(VContentFontWeight), FontWeight.Normal);
    public static readonly StyledProperty<CornerRadius> VCornerRadiusProperty = AvaloniaProperty.Register<TextBoxProperties, CornerRadius>(nameof(VCornerRadius), new CornerRadius(8));
    public static readonly StyledProperty<double> VDescriptionFontSizeProperty = AvaloniaProperty.Register<TextBoxProperties, double>(nameof(VDescriptionFontSize), 28);
    public static readonly StyledProperty<FontWeight> VDescriptionFontWeightProperty = AvaloniaProperty.Register<TextBoxProperties, FontWeight>(nameof(VDescriptionFontWeight), FontWeight.Normal);
    public static readonly StyledProperty<double> VHeightProperty = AvaloniaProperty.Register<TextBoxProperties, double>(nameof(VHeight), double.NaN);
    public static readonly StyledProperty<bool> VIsDescriptionVisibleProperty = AvaloniaProperty.Register<TextBoxProperties, bool>(nameof(VIsDescriptionVisible), true);
    public static readonly StyledProperty<Thickness> VTextBoxPaddingProperty = AvaloniaProperty.Register<TextBoxProperties, Thickness>(nameof(VTextBoxPadding), new Thickness(14, 0, 0, 0));
    public static readonly StyledProperty<TextAlignment> VTextBoxTextAlignmentProperty = AvaloniaProperty.Register<TextBoxProperties, TextAlignment>(nameof(VTextBoxTextAlignment), TextAlignment.Left);
    public static readonly StyledProperty<IBrush?> VTextForegroundProperty = AvaloniaProperty.Register<TextBoxProperties, IBrush?>(nameof(VTextForeground));
    public static readonly StyledProperty<string?> VTextWatermarkProperty = AvaloniaProperty.Register<TextBoxProperties, string?>(nameof(VTextWatermark));
    public static readonly StyledProperty<double> VWidthProperty = AvaloniaProperty.Register<TextBoxProperties, double>(nameof(VWidth), double.NaN);
    public static readonly StyledProperty<string?> VDescriptionTextProperty = AvaloniaProperty.Register<TextBoxProperties, string?>(nameof(VDescriptionText));
    public static readonly StyledProperty<IBrush?> VDescriptionBackgroundProperty = AvaloniaProperty.Register<TextBoxProperties, IBrush?>(nameof(VDescriptionBackground));
    public static readonly StyledProperty<IBrush?> VBorderBrushFocusProperty = AvaloniaProperty.Register<TextBoxProperties, IBrush?>(nameof(VBorderBrushFocus));
    public static readonly StyledProperty<IBrush?> VTextForegroundFocusProperty = AvaloniaProperty.Register<TextBoxProperties, IBrush?>(nameof(VTextForegroundFocus));
    public static readonly StyledProperty<int> VMaxLengthProperty = AvaloniaProperty.Register<TextBoxProperties, int>(nameof(VMaxLength));
    public static readonly StyledProperty<bool> VIsFocusedProperty = AvaloniaProperty.Register<TextBoxProperties, bool>(nameof(VIsFocused));
    public static readonly StyledProperty<bool> VAcceptNegativeProperty = AvaloniaProperty.Register<TextBoxProperties, bool>(nameof(VAcceptNegative), true);

    public static readonly DirectProperty<TextBoxProperties, string?> VTextClaroProperty =
        AvaloniaProperty.RegisterDirect<TextBoxProperties, string?>(nameof(VTextClaro), o => o.VTextClaro, (o, v) => o.VTextClaro = v);

    public static readonly DirectProperty<TextBoxProperties, bool> VIsNotEmptyProperty =
        AvaloniaProperty.RegisterDirect<TextBoxProperties, bool>(nameof(VIsNotEmpty), o => o.VIsNotEmpty);

    private string? textoClaro;
    private bool naoVazio;
    private Panel? raiz;
    private TextBlock? descricao;
    private TextBox? caixa;

    static TextBoxProperties()
    {
        // Sem recorte: a descrição passa da borda de cima do controle.
        ClipToBoundsProperty.OverrideDefaultValue<TextBoxProperties>(false);
        TemplateProperty.OverrideDefaultValue<TextBoxProperties>(new FuncControlTemplate<TextBoxProperties>((dono, escopo) =>
        {
            // A descrição fica sobre a borda de cima da caixa, com o fundo VDescriptionBackground cobrindo a linha.
            var descricao = new TextBlock
            {
                Name = "PART_Descricao", VerticalAlignment = VerticalAlignment.Top, HorizontalAlignment = HorizontalAlignment.Left,
                Padding = new Thickness(4, 0),
            };
            var caixa = new TextBox
            {
                Name = "PART_Caixa",
                VerticalContentAlignment = VerticalAlignment.Center,
                [!!TextBox.TextProperty] = dono[!!VTextClaroProperty],
            };
            var raiz = new Panel { Name = "PART_Raiz", Children = { caixa, descricao } };
            escopo.Register(descricao.Name, descricao);
            escopo.Register(caixa.Name, caixa);
            escopo.Register(raiz.Name, raiz);
            return raiz;
        }));
    }

    public Thickness VBorderThickness { get => GetValue(VBorderThicknessProperty); set => SetValue(VBorderThicknessProperty, value); }
    public Thickness VBorderThicknessFocus { get => GetValue(VBorderThicknessFocusProperty); set => SetValue(VBorderThicknessFocusProperty, value); }
    public double VContentFontSize { get => GetValue(VContentFontSizeProperty); set => SetValue(VContentFontSizeProperty, value); }
    public FontWeight VContentFontWeight { get => GetValue(VContentFontWeightProperty); set => SetValue(VContentFontWeightProperty, value); }
    public CornerRadius VCornerRadius { get => GetValue(VCornerRadiusProperty); set => SetValue(VCornerRadiusProperty, value); }
    public double VDescriptionFontSize { get => GetValue(VDescriptionFontSizeProperty); set => SetValue(VDescriptionFontSizeProperty, value); }
    public FontWeight VDescriptionFontWeight { get => GetValue(VDescriptionFontWeightProperty); set => SetValue(VDescriptionFontWeightProperty, value); }
    public double VHeight { get => GetValue(VHeightProperty); set => SetValue(VHeightProperty, value); }
    public bool VIsDescriptionVisible { get => GetValue(VIsDescriptionVisibleProperty); set => SetValue(VIsDescriptionVisibleProperty, value); }
    public Thickness VTextBoxPadding { get => GetValue(VTextBoxPaddingProperty); set => SetValue(VTextBoxPaddingProperty, value); }
    public TextAlignment VTextBoxTextAlignment { get => GetValue(VTextBoxTextAlignmentProperty); set => SetValue(VTextBoxTextAlignmentProperty, value); }
    public IBrush? VTextForeground { get => GetValue(VTextForegroundProperty); set => SetValue(VTextForegroundProperty, value); }
    public string? VTextWatermark { get => GetValue(VTextWatermarkProperty); set => SetValue(VTextWatermarkProperty, value); }
    public double VWidth { get => GetValue(VWidthProperty); set => SetValue(VWidthProperty, value); }
    public string? VDescriptionText { get => GetValue(VDescriptionTextProperty); set => SetValue(VDescriptionTextProperty, value); }
    public IBrush? VDescriptionBackground { get => GetValue(VDescriptionBackgroundProperty); set => SetValue(VDescriptionBackgroundProperty, value); }
    public IBrush? VBorderBrushFocus { get => GetValue(VBorderBrushFocusProperty); set => SetValue(VBorderBrushFocusProperty, value); }
    public IBrush? VTextForegroundFocus { get => GetValue(VTextForegroundFocusProperty); set => SetValue(VTextForegroundFocusProperty, value); }

    /// <summary>O máximo de caracteres digitáveis (0: sem limite).</summary>
    public int VMaxLength { get => GetValue(VMaxLengthProperty); set => SetValue(VMaxLengthProperty, value); }

    /// <summary>Posto em true, leva o foco do teclado à caixa.</summary>
    public bool VIsFocused { get => GetValue(VIsFocusedProperty); set => SetValue(VIsFocusedProperty, value); }

    /// <summary>Se aceita um '-' (caixas numéricas).</summary>
    public bool VAcceptNegative { get => GetValue(VAcceptNegativeProperty); set => SetValue(VAcceptNegativeProperty, value); }

    /// <summary>O texto da caixa, como digitado.</summary>
    public string? VTextClaro
    {
        get => textoClaro;
        set => SetAndRaise(VTextClaroProperty, ref textoClaro, value);
    }

    /// <summary>Se a caixa tem algum texto.</summary>
    public bool VIsNotEmpty
    {
        get => naoVazio;
        private set => SetAndRaise(VIsNotEmptyProperty, ref naoVazio, value);
    }

    /// <summary>O tamanho da descrição em relação a VDescriptionFontSize.</summary>
    protected virtual double EscalaDescricao => 1;

    /// <summary>Chamado quando <see cref="VTextClaro"/> muda (digitado ou no código).</summary>
    protected virtual void AoMudarTexto(string? texto)
    {
    }

    /// <summary>Deixa de <paramref name="texto"/> só os caracteres de um número: dígitos, um separador decimal da cultura atual se <paramref name="decimais"/>, um '-' no início se <see cref="VAcceptNegative"/>.</summary>
    protected string FiltrarNumero(string texto, bool decimais)
    {
        var resultado = new StringBuilder(texto.Length);
        var temSeparador = false;
        var separador = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
        foreach (var c in texto)
        {
            if (char.IsAsciiDigit(c))
                resultado.Append(c);
            else if (separador == c.ToString() && decimais && !temSeparador)
            {
                resultado.Append(c);
                temSeparador = true;
            }
            else if (c == '-' && VAcceptNegative && resultado.Length == 0)
                resultado.Append(c);
        }
        return resultado.ToString();
    }

    protected override void OnApplyTemplate(TemplateAppliedEventArgs e)
    {
        base.OnApplyTemplate(e);
        raiz = e.NameScope.Find<Panel>("PART_Raiz");
        descricao = e.NameScope.Find<TextBlock>("PART_Descricao");
        caixa = e.NameScope.Find<TextBox>("PART_Caixa");
        Atualizar();
    }

    protected override void OnPropertyChanged(AvaloniaPropertyChangedEventArgs change)
    {
        base.OnPropertyChanged(change);
        if (change.Property == VTextClaroProperty)
        {
            VIsNotEmpty = !string.IsNullOrEmpty(VTextClaro);
            AoMudarTexto(VTextClaro);
            // A caixa ignora a correção feita enquanto aplica o que foi digitado: reaplica-a logo depois.
            if (caixa is { } campo && campo.Text != VTextClaro)
                Dispatcher.UIThread.Post(() => (campo.Text, campo.CaretIndex) = (VTextClaro, VTextClaro?.Length ?? 0));
        }
        else if (change.Property == VIsFocusedProperty)
        {
            if (VIsFocused)
                caixa?.Focus();
        }
        else if (change.Property.OwnerType == typeof(TextBoxProperties) || change.Property == IsKeyboardFocusWithinProperty
                 || change.Property == BorderBrushProperty || change.Property == BackgroundProperty)
            Atualizar();
    }

    private void Atualizar()
    {
        if (raiz is null || descricao is null || caixa is null)
            return;
        var focada = IsKeyboardFocusWithin;
        raiz.Width = VWidth;

        descricao.Text = VDescriptionText;
        descricao.IsVisible = VIsDescriptionVisible && !string.IsNullOrEmpty(VDescriptionText);
        descricao.FontSize = VDescriptionFontSize;
        descricao.FontWeight = VDescriptionFontWeight;
        descricao.Background = VDescriptionBackground ?? Brushes.Black;
        // A caixa tem a altura VHeight; a descrição sobe acima dela, para fora do espaço do controle.
        descricao.Margin = new Thickness(14, -Math.Ceiling(VDescriptionFontSize * EscalaDescricao * 0.7), 0, 0);
        descricao.RenderTransformOrigin = RelativePoint.TopLeft;
        descricao.RenderTransform = new ScaleTransform(EscalaDescricao, EscalaDescricao);

        caixa.Height = VHeight;
        caixa.FontSize = VContentFontSize;
        caixa.FontWeight = VContentFontWeight;
        caixa.CornerRadius = VCornerRadius;
        caixa.BorderThickness = focada ? VBorderThicknessFocus : VBorderThickness;
        caixa.Padding = VTextBoxPadding;
        caixa.TextAlignment = VTextBoxTextAlignment;
        caixa.PlaceholderText = VTextWatermark;
        caixa.MaxLength = VMaxLength;
        Definir(caixa, TextBox.BorderBrushProperty, (focada ? VBorderBrushFocus : null) ?? BorderBrush);
        Definir(caixa, TextBox.ForegroundProperty, (focada ? VTextForegroundFocus : null) ?? VTextForeground);
        Definir(caixa, TextBox.BackgroundProperty, Background);
    }

    private static void Definir(TextBox caixa, StyledProperty<IBrush?> propriedade, IBrush? valor)
    {
        if (valor is null)
            caixa.ClearValue(propriedade);
        else
            caixa.SetValue(propriedade, valor);
    }
}
