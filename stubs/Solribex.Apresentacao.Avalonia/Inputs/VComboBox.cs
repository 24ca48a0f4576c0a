// Stand-in da biblioteca de controles do fabricante Solribex.Apresentacao.Avalonia (escrita a partir do uso).
using System;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Presenters;
using Avalonia.Controls.Primitives;
using Avalonia.Controls.Shapes;
using Avalonia.Controls.Templates;
using Avalonia.Layout;
using Avalonia.Media;
using Avalonia.Media.Immutable;
using Solribex.Apresentacao.Avalonia.Inputs.TextBoxTypes;

namespace Solribex.Apresentacao.Avalonia.Inputs;

/// <summary>
/// Um ComboBox com uma descrição (<see cref="VDescriptionText"/>) na borda de cima; a caixa tem o tamanho
/// <see cref="VWidth"/> x <see cref="VHeight"/> e a borda passa a <see cref="OpenedBorderThickness"/> se aberta.
/// </summary>
public class VComboBox : ComboBox
{
    public static readonly StyledProperty<double> VWidthProperty = TextBoxProperties.VWidthProperty.AddOwner<VComboBox>();
    public static readonly StyledProperty<double> VHeightProperty = TextBoxProperties.VHeightProperty.AddOwner<VComboBox>();
    public static readonly StyledProperty<double> VContentFontSizeProperty = TextBoxProperties.VContentFontSizeProperty.AddOwner<VComboBox>();
    public static readonly StyledProperty<string?> VDescriptionTextProperty = TextBoxProperties.VDescriptionTextProperty.AddOwner<VComboBox>();
    public static readonly StyledProperty<double> VDescriptionFontSizeProperty = TextBoxProperties.VDescriptionFontSizeProperty.AddOwner<VComboBox>();
    public static readonly StyledProperty<FontWeight> VDescriptionFontWeightProperty = TextBoxProperties.VDescriptionFontWeightProperty.AddOwner<VComboBox>();
    public static readonly StyledProperty<bool> VIsDescriptionVisibleProperty = TextBoxProperties.VIsDescriptionVisibleProperty.AddOwner<VComboBox>();
    public static readonly StyledProperty<Thickness> OpenedBorderThicknessProperty = AvaloniaProperty.Register<VComboBox, Thickness>(nameof(OpenedBorderThickness));
    public static readonly StyledProperty<double> VBorderThicknessNormalProperty = AvaloniaProperty.Register<VComboBox, double>(nameof(VBorderThicknessNormal));

    private static readonly IBrush FundoDaLista = new ImmutableSolidColorBrush(0xFF101010);

    private Panel? raiz;
    private TextBlock? descricao;
    private Border? moldura;
    private ContentPresenter? selecao;
    private Border? lista;

    static VComboBox()
    {
        // Sem recorte: a descrição passa da borda de cima do controle.
        ClipToBoundsProperty.OverrideDefaultValue<VComboBox>(false);
        TemplateProperty.OverrideDefaultValue<VComboBox>(new FuncControlTemplate<VComboBox>((dono, escopo) =>
        {
            var descricao = new TextBlock
            {
                Name = "PART_Descricao", VerticalAlignment = VerticalAlignment.Top, HorizontalAlignment = HorizontalAlignment.Left,
                Padding = new Thickness(4, 0), Background = Brushes.Black,
            };
            var selecao = new ContentPresenter
            {
                Name = "PART_Selecao",
                Margin = new Thickness(14, 0),
                VerticalAlignment = VerticalAlignment.Center,
                [!ContentPresenter.ContentProperty] = dono[!SelectionBoxItemProperty],
            };
            var seta = new Path
            {
                Data = Geometry.Parse("M0,0 L8,8 L16,0"),
                StrokeThickness = 3,
                Margin = new Thickness(0, 0, 16, 0),
                VerticalAlignment = VerticalAlignment.Center,
                [!Shape.StrokeProperty] = dono[!ForegroundProperty],
            };
            Grid.SetColumn(seta, 1);
            var moldura = new Border
            {
                Name = "PART_Moldura",
                Child = new Grid { ColumnDefinitions = new ColumnDefinitions("*,Auto"), Children = { selecao, seta } },
            };
            var itens = new ItemsPresenter
            {
                Name = "PART_ItemsPresenter",
                [!ItemsPresenter.ItemsPanelProperty] = dono[!ItemsPanelProperty],
            };
            var lista = new Border { Name = "PART_Lista", Child = new ScrollViewer { Content = itens } };
            var popup = new Popup
            {
                Name = "PART_Popup",
                Child = lista,
                PlacementTarget = moldura,
                Placement = PlacementMode.Bottom,
                IsLightDismissEnabled = true,
                [!!Popup.IsOpenProperty] = dono[!!IsDropDownOpenProperty],
                [!Popup.MaxHeightProperty] = dono[!MaxDropDownHeightProperty],
            };
            var raiz = new Panel { Name = "PART_Raiz", Children = { moldura, descricao, popup } };
            foreach (var parte in new Control[] { descricao, selecao, moldura, itens, lista, popup, raiz })
                escopo.Register(parte.Name!, parte);
            return raiz;
        }));
    }

    public double VWidth { get => GetValue(VWidthProperty); set => SetValue(VWidthProperty, value); }
    public double VHeight { get => GetValue(VHeightProperty); set => SetValue(VHeightProperty, value); }
    public double VContentFontSize { get => GetValue(VContentFontSizeProperty); set => SetValue(VContentFontSizeProperty, value); }
    public string? VDescriptionText { get => GetValue(VDescriptionTextProperty); set => SetValue(VDescriptionTextProperty, value); }
    public double VDescriptionFontSize { get => GetValue(VDescriptionFontSizeProperty); set => SetValue(VDescriptionFontSizeProperty, value); }
    public FontWeight VDescriptionFontWeight { get => GetValue(VDescriptionFontWeightProperty); set => SetValue(VDescriptionFontWeightProperty, value); }
    public bool VIsDescriptionVisible { get => GetValue(VIsDescriptionVisibleProperty); set => SetValue(VIsDescriptionVisibleProperty, value); }

    /// <summary>A borda da caixa com a lista aberta (se definida).</summary>
    public Thickness OpenedBorderThickness { get => GetValue(OpenedBorderThicknessProperty); set => SetValue(OpenedBorderThicknessProperty, value); }

    /// <summary>A borda da caixa com a lista fechada (se definida; senão <c>BorderThickness</c>).</summary>
    public double VBorderThicknessNormal { get => GetValue(VBorderThicknessNormalProperty); set => SetValue(VBorderThicknessNormalProperty, value); }

    protected override Type StyleKeyOverride => typeof(VComboBox);

    protected override void OnApplyTemplate(TemplateAppliedEventArgs e)
    {
        raiz = e.NameScope.Find<Panel>("PART_Raiz");
        descricao = e.NameScope.Find<TextBlock>("PART_Descricao");
        moldura = e.NameScope.Find<Border>("PART_Moldura");
        selecao = e.NameScope.Find<ContentPresenter>("PART_Selecao");
        lista = e.NameScope.Find<Border>("PART_Lista");
        base.OnApplyTemplate(e);
        Atualizar();
    }

    protected override void OnPropertyChanged(AvaloniaPropertyChangedEventArgs change)
    {
        base.OnPropertyChanged(change);
        if (change.Property.OwnerType == typeof(VComboBox) || change.Property.OwnerType == typeof(TextBoxProperties)
            || change.Property == IsDropDownOpenProperty || change.Property == BorderThicknessProperty || change.Property == BorderBrushProperty
            || change.Property == BackgroundProperty || change.Property == CornerRadiusProperty || change.Property == ItemTemplateProperty
            || change.Property == SelectionBoxItemTemplateProperty || change.Property == DisplayMemberBindingProperty
            || change.Property == HorizontalContentAlignmentProperty)
            Atualizar();
    }

    private void Atualizar()
    {
        if (raiz is null || descricao is null || moldura is null || selecao is null || lista is null)
            return;
        raiz.Width = VWidth;
        descricao.Text = VDescriptionText;
        descricao.IsVisible = VIsDescriptionVisible && !string.IsNullOrEmpty(VDescriptionText);
        descricao.FontSize = VDescriptionFontSize;
        descricao.FontWeight = VDescriptionFontWeight;
        // Como nas caixas de texto: a caixa tem a altura VHeight e a descrição fica sobre a borda de cima.
        descricao.Margin = new Thickness(14, -Math.Ceiling(VDescriptionFontSize * 0.7), 0, 0);

        var fechada = IsSet(VBorderThicknessNormalProperty) ? new Thickness(VBorderThicknessNormal) : BorderThickness;
        moldura.Width = VWidth;
        moldura.Height = VHeight;
        moldura.Background = Background ?? Brushes.Transparent;
        moldura.BorderBrush = BorderBrush;
        moldura.CornerRadius = CornerRadius;
        moldura.BorderThickness = IsDropDownOpen && IsSet(OpenedBorderThicknessProperty) ? OpenedBorderThickness : fechada;

        selecao.FontSize = VContentFontSize;
        selecao.HorizontalAlignment = HorizontalContentAlignment;
        selecao.ContentTemplate = SelectionBoxItemTemplate ?? ItemTemplate
            ?? (DisplayMemberBinding is { } caminho ? new FuncDataTemplate<object?>((_, _) => new TextBlock { [!TextBlock.TextProperty] = caminho }) : null);

        lista.Width = VWidth;
        lista.Background = Background ?? FundoDaLista;
        lista.BorderBrush = BorderBrush;
        lista.BorderThickness = fechada;
        lista.CornerRadius = CornerRadius;
    }
}
