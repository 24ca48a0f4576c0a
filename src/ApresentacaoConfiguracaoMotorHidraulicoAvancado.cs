/*
 * Builds a whole form in code: local styles and resources first, then a layout with three columns
 * of numeric fields and two selection boxes, a row of command buttons, a back button, a
 * disconnection banner and a dialog host. Every field and button gets its data and commands
 * through bindings resolved against the control's DataContext, so the screen itself holds no
 * parameter values. The flag TemEletronica switches the product and section boxes off and the save
 * button on. After the tree exists, a focus-loss handler is attached to each decimal box and the
 * dialog host is registered in a fresh name scope, so those steps must run after Content is set.
 */
using System.Linq;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Data;
using Avalonia.Input;
using Avalonia.Input.TextInput;
using Avalonia.LogicalTree;
using Avalonia.Media;
using Avalonia.Media.Immutable;
using Avalonia.Styling;
using Solribex.Apresentacao.Avalonia.Inputs;
using Solribex.Apresentacao.Avalonia.Layout;
using Solribex.Apresentacao.Avalonia.Preview;
using Solribex.Maquina.Cadastro.ServicoAplicacao.DominioControlador.ModuloFertil.TiposControlador;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao;
using TextBoxTypes = Solribex.Apresentacao.Avalonia.Inputs.TextBoxTypes;


namespace Solribex.Maquina.Controladores.ControladorFertil.Apresentacao;

public partial class ApresentacaoConfiguracaoMotorHidraulicoAvancado
    : UserControl<ModeloApresentacaoConfiguracaoMotorHidraulicoAvancado, IdentidadeTipoControladorFertil, Void>

{
  /// <summary>
  /// Constructs the full visual tree in a fixed order: styles and resources come first because
  /// later initializers look resources up with FindResource, and the focus handlers and name scope
  /// come last because they need the finished tree.
  /// </summary>
  public ApresentacaoConfiguracaoMotorHidraulicoAvancado()
  {
    // Style selectors built with OfType match the exact type only, not subclasses, so each style
    // here reaches only controls of that exact class that also carry the named class. The
    // GridColunas style spaces the three equal star columns 30 apart and leaves a 40-unit top
    // margin under the title.
    this.Styles.Add(new Style(x => x.OfType<Grid>().Class("GridColunas"))
    {
      Setters =
      {
        new Setter(Grid.ColumnSpacingProperty, 30d),
        new Setter(Grid.HorizontalAlignmentProperty, Avalonia.Layout.HorizontalAlignment.Center),
        new Setter(Grid.VerticalAlignmentProperty, Avalonia.Layout.VerticalAlignment.Top),
        new Setter(Grid.ClipToBoundsProperty, false),
        new Setter(Grid.MarginProperty, new Thickness(15, 40, 15, 0)),
      }
    });
    // The Coluna background is white with alpha 0, so it is transparent. A transparent brush,
    // unlike a null background, still lets the empty area between fields receive pointer hits. The
    // 30-unit spacing separates each field from the next.
    this.Styles.Add(new Style(x => x.OfType<StackPanel>().Class("Coluna"))
    {
      Setters =
      {
        new Setter(StackPanel.BackgroundProperty, new ImmutableSolidColorBrush(Color.FromUInt32(0x00FFFFFF))),
        new Setter(StackPanel.VerticalAlignmentProperty, Avalonia.Layout.VerticalAlignment.Top),
        new Setter(StackPanel.OrientationProperty, Avalonia.Layout.Orientation.Vertical),
        new Setter(StackPanel.SpacingProperty, 30d),
      }
    });
    // Setters here sit below local values in priority. The two boxes that use this class also set
    // VWidth, VHeight and font sizes directly, and those local values win over anything a style
    // sets for the same property.
    this.Styles.Add(new Style(x => x.OfType<VComboBox>().Class("ProdutoSecao"))
    {
      Setters =
      {
        new Setter(VComboBox.WidthProperty, 370d),
        new Setter(TemplatedControl.CornerRadiusProperty, new CornerRadius(14, 14, 14, 14)),
        new Setter(TemplatedControl.FontSizeProperty, 32d),
        new Setter(VComboBox.VIsDescriptionVisibleProperty, true),
        new Setter(VComboBox.HorizontalAlignmentProperty, Avalonia.Layout.HorizontalAlignment.Left),
        new Setter(ComboBox.HorizontalContentAlignmentProperty, Avalonia.Layout.HorizontalAlignment.Center),
        new Setter(VComboBox.VDescriptionFontWeightProperty, FontWeight.Medium),
      }
    });
    // Shared look for every decimal entry box carrying the Parametro class.
    // TextInputContentType.Number asks the platform for a numeric on-screen keyboard. The default
    // width of 370 matches the selection boxes, so each column lines up.
    this.Styles.Add(new Style(x => x.OfType<TextBoxTypes.NumericNullTextBoxes.FloatNumericNullTextBox>().Class("Parametro"))
    {
      Setters =
      {
        new Setter(TextInputOptions.ContentTypeProperty, TextInputContentType.Number),
        new Setter(TemplatedControl.BackgroundProperty, new ImmutableSolidColorBrush(Color.FromUInt32(0x00FFFFFF))),
        new Setter(TemplatedControl.HorizontalAlignmentProperty, Avalonia.Layout.HorizontalAlignment.Left),
        new Setter(TextBoxTypes.TextBoxProperties.VBorderThicknessProperty, new Thickness(2, 2, 2, 2)),
        new Setter(TextBoxTypes.TextBoxProperties.VBorderThicknessFocusProperty, new Thickness(4, 4, 4, 4)),
        new Setter(TextBoxTypes.TextBoxProperties.VContentFontSizeProperty, 32d),
        new Setter(TextBoxTypes.TextBoxProperties.VContentFontWeightProperty, FontWeight.Normal),
        new Setter(TextBoxTypes.TextBoxProperties.VCornerRadiusProperty, new CornerRadius(8, 8, 8, 8)),
        new Setter(TextBoxTypes.TextBoxProperties.VDescriptionFontSizeProperty, 30d),
        new Setter(TextBoxTypes.TextBoxProperties.VDescriptionFontWeightProperty, FontWeight.Medium),
        new Setter(TextBoxTypes.TextBoxProperties.VHeightProperty, 70d),
        new Setter(TextBoxTypes.TextBoxProperties.VIsDescriptionVisibleProperty, true),
        new Setter(TextBoxTypes.TextBoxProperties.VTextBoxPaddingProperty, new Thickness(14, 0, 0, 0)),
        new Setter(TextBoxTypes.TextBoxProperties.VTextBoxTextAlignmentProperty, TextAlignment.Left),
        new Setter(TextBoxTypes.TextBoxProperties.VTextForegroundProperty, new ImmutableSolidColorBrush(Color.FromUInt32(0xFFFFFFFF))),
        new Setter(TextBoxTypes.TextBoxProperties.VTextWatermarkProperty, ""),
        new Setter(TextBoxTypes.TextBoxProperties.VWidthProperty, 370d),
      }
    });
    // Same setters as the decimal style except VHeight, which is 67 here instead of 70. Any change
    // to one of the two styles has to be copied by hand to the other.
    this.Styles.Add(new Style(x => x.OfType<TextBoxTypes.NumericNullTextBoxes.IntegerNumericNullTextBox>().Class("Parametro"))
    {
      Setters =
      {
        new Setter(TextInputOptions.ContentTypeProperty, TextInputContentType.Number),
        new Setter(TemplatedControl.BackgroundProperty, new ImmutableSolidColorBrush(Color.FromUInt32(0x00FFFFFF))),
        new Setter(TemplatedControl.HorizontalAlignmentProperty, Avalonia.Layout.HorizontalAlignment.Left),
        new Setter(TextBoxTypes.TextBoxProperties.VBorderThicknessProperty, new Thickness(2, 2, 2, 2)),
        new Setter(TextBoxTypes.TextBoxProperties.VBorderThicknessFocusProperty, new Thickness(4, 4, 4, 4)),
        new Setter(TextBoxTypes.TextBoxProperties.VContentFontSizeProperty, 32d),
        new Setter(TextBoxTypes.TextBoxProperties.VContentFontWeightProperty, FontWeight.Normal),
        new Setter(TextBoxTypes.TextBoxProperties.VCornerRadiusProperty, new CornerRadius(8, 8, 8, 8)),
        new Setter(TextBoxTypes.TextBoxProperties.VDescriptionFontSizeProperty, 30d),
        new Setter(TextBoxTypes.TextBoxProperties.VDescriptionFontWeightProperty, FontWeight.Medium),
        new Setter(TextBoxTypes.TextBoxProperties.VHeightProperty, 67d),
        new Setter(TextBoxTypes.TextBoxProperties.VIsDescriptionVisibleProperty, true),
        new Setter(TextBoxTypes.TextBoxProperties.VTextBoxPaddingProperty, new Thickness(14, 0, 0, 0)),
        new Setter(TextBoxTypes.TextBoxProperties.VTextBoxTextAlignmentProperty, TextAlignment.Left),
        new Setter(TextBoxTypes.TextBoxProperties.VTextForegroundProperty, new ImmutableSolidColorBrush(Color.FromUInt32(0xFFFFFFFF))),
        new Setter(TextBoxTypes.TextBoxProperties.VTextWatermarkProperty, ""),
        new Setter(TextBoxTypes.TextBoxProperties.VWidthProperty, 370d),
      }
    });

    // Color resources under fixed keys, reachable by resource lookup from this control and its
    // descendants. Inside this constructor only VCorCiano is looked up; the button colors further
    // down are written as literal values instead.
    this.Resources.Add("VCorPreto", Color.FromUInt32(0xFF000000));
    this.Resources.Add("VCorBranco", Color.FromUInt32(0xFFFFFFFF));
    this.Resources.Add("VCorCiano", Color.FromUInt32(0xFF5DE4FF));
    this.Resources.Add("VCorCianoEscuro", Color.FromUInt32(0xFF43B6DB));
    this.Resources.Add("VCorVermelho", Color.FromUInt32(0xFFE20613));
    this.Resources.Add("VCorVermelhoEscuro", Color.FromUInt32(0xFFB30910));
    this.Resources.Add("VCorVerde", Color.FromUInt32(0xFF76FD9E));
    this.Resources.Add("VCorAmarelo", Color.FromUInt32(0xFFFCBB64));
    // These two must be added before the dialog host and the buttons are built, because their
    // initializers call FindResource on these keys during construction. ResourceDictionary.Add
    // rejects a key that is already present, so each key can appear only once.
    this.Resources.Add("PopUpSalvar", CriarTemplateSalvo());
    // The same icon object is looked up for both the normal and pressed icon slots of two buttons,
    // so every use refers to this single resource entry.
    this.Resources.Add("IconeEletronica", CriarIconeEletronica());

    // Built before the layout and kept in a local so that one instance can be placed in the grid,
    // stored in SalvarPopUp and registered in the name scope. ZIndex 999 and RowSpan 3 make it
    // cover both grid rows above every sibling.
    var salvarPopUp = new Solribex.Apresentacao.Avalonia.PopUp.DialogHostComp.DialogHost
    {
      Background = new SolidColorBrush(Color.FromUInt32(0x00FFFFFF)),
      [Solribex.Apresentacao.Avalonia.PopUp.DialogHostComp.DialogHost.DialogContentTemplateProperty] = this.FindResource("PopUpSalvar"),
      [Grid.RowProperty] = 0,
      [Grid.RowSpanProperty] = 3,
      ZIndex = 999,
      Name = "SalvarPopUp",
    };
    // After this assignment, the property and the grid child refer to the same dialog object.
    SalvarPopUp = salvarPopUp;

    // Outer grid: row 0 is a star row that takes whatever height the auto-sized row 1 leaves. For
    // example, if the bottom row measures 142 (a 72-high button plus 22 and 48 of margin), the
    // columns get at most 736 minus 142, which is 594.
    this.Content = new SolribexLayout()
    {
      
      Title = StringsFertil.MotorHidraulico,
      Content = new Grid()
      {
          RowDefinitions = new RowDefinitions()
          {
            new RowDefinition(1, GridUnitType.Star),
            new RowDefinition(0, GridUnitType.Auto),
          },
          Background = new SolidColorBrush(Color.FromUInt32(0xFF040404)),
          MaxHeight = 736,
          Width = 1280,          
          Children =
          {
            new Grid()
            {
              // Placed in the star row, so the three columns shrink first when vertical space is
              // short. Each column is one third of the 1280 width after subtracting the 30-unit
              // spacing and the 15-unit side margins from the style.
              [Grid.RowProperty] = 0,
              Classes = {"GridColunas"},
              ColumnDefinitions = new ColumnDefinitions()
              {
                new ColumnDefinition(1, GridUnitType.Star),
                new ColumnDefinition(1, GridUnitType.Star),
                new ColumnDefinition(1, GridUnitType.Star),
              },
              Children =
              {
                new StackPanel()
                {
                  // The first column holds product and section selection, a heading, and three
                  // decimal fields bound into CalibracaoDitherMotor.
                  [Grid.ColumnProperty] = 0,
                  Classes = { "Coluna"},
                  Children =
                  {
                    new VComboBox()
                    {
                      // The "!TemEletronica" path uses the binding's negation operator. The box is
                      // enabled only while TemEletronica is false, which is the opposite of the
                      // save button's condition further down.
                      [!VComboBox.ItemsSourceProperty] = new Binding("Produtos"),
                      [!VComboBox.SelectedItemProperty] = new Binding("Produto"),
                      [!VComboBox.IsEnabledProperty] = new Binding("!TemEletronica"),
                      VDescriptionText = StringsFertil.Produto,
                      VWidth = 370,
                      VHeight = 70,
                      VContentFontSize = 32,
                      VDescriptionFontSize = 30,
                      Classes = { "ProdutoSecao"},
                    },
                    new VComboBox()
                    {
                      [!VComboBox.ItemsSourceProperty] = new Binding("Secoes"),
                      [!VComboBox.SelectedItemProperty] = new Binding("Secao"),
                      [!VComboBox.IsEnabledProperty] = new Binding("!TemEletronica"),
                      VDescriptionText = StringsFertil.Secao,
                      VWidth = 370,
                      VHeight = 70,
                      VContentFontSize = 32,
                      VDescriptionFontSize = 30,
                      Classes = { "ProdutoSecao"},
                    },                    
                    new TextBlock()
                    {
                      FontSize = 28,
                      Foreground = new SolidColorBrush((Color)this.FindResource("VCorCiano")!),
                      ClipToBounds = false,
                      FontWeight = FontWeight.SemiBold,
                      Text = StringsFertil.ConfigFertilMotorEletricoFiltroSensor,                     
                    },
                    new TextBoxTypes.NumericNullTextBoxes.FloatNumericNullTextBox()
                    {
                      [!TextBoxTypes.NumericNullTextBoxes.FloatNumericNullTextBox.ValorNumericoProperty] = new Binding("CalibracaoDitherMotor.Frequencia") { Mode = BindingMode.TwoWay },
                      VDescriptionText = StringsFertil.Dither,
                      VAcceptNegative = false,
                      Classes = {"Parametro"},
                    },
                    new TextBoxTypes.NumericNullTextBoxes.FloatNumericNullTextBox()
                    {
                      [!TextBoxTypes.NumericNullTextBoxes.FloatNumericNullTextBox.ValorNumericoProperty] = new Binding("CalibracaoDitherMotor.MenorDutyCicle") { Mode = BindingMode.TwoWay },
                      VDescriptionText = StringsFertil.DitherPotencia,
                      VAcceptNegative = false,
                      Classes = {"Parametro"},
                    },
                    new TextBoxTypes.NumericNullTextBoxes.FloatNumericNullTextBox()
                    {
                      [!TextBoxTypes.NumericNullTextBoxes.FloatNumericNullTextBox.ValorNumericoProperty] = new Binding("CalibracaoDitherMotor.RPMMinimo") { Mode = BindingMode.TwoWay },
                      VDescriptionText = StringsFertil.RPMMinimo,
                      VAcceptNegative = false,
                      Classes = {"Parametro"},
                    },
                  }
                },
                new StackPanel()
                {
                  [Grid.ColumnProperty] = 1,
                  Classes = { "Coluna"},
                  Children =
                  {
                    new TextBoxTypes.NumericNullTextBoxes.FloatNumericNullTextBox()
                    {
                      // The second column binds five fields into CalibracaoDitherMotor. FiltroF
                      // gets an extra 65-unit top margin on top of the 30-unit panel spacing,
                      // which visually separates FiltroF and FiltroK from the three fields above.
                      [!TextBoxTypes.NumericNullTextBoxes.FloatNumericNullTextBox.ValorNumericoProperty] = new Binding("CalibracaoDitherMotor.Proporcional") { Mode = BindingMode.TwoWay },
                      VDescriptionText = StringsFertil.Proporcional,
                      VAcceptNegative = false,
                      Classes = {"Parametro"},
                    },
                    new TextBoxTypes.NumericNullTextBoxes.FloatNumericNullTextBox()
                    {
                      [!TextBoxTypes.NumericNullTextBoxes.FloatNumericNullTextBox.ValorNumericoProperty] = new Binding("CalibracaoDitherMotor.Integrativo") { Mode = BindingMode.TwoWay },
                      VDescriptionText = StringsFertil.Integrativo,
                      VAcceptNegative = false,
                      Classes = {"Parametro"},
                    },                    
                    new TextBoxTypes.NumericNullTextBoxes.FloatNumericNullTextBox()
                    {
                      [!TextBoxTypes.NumericNullTextBoxes.FloatNumericNullTextBox.ValorNumericoProperty] = new Binding("CalibracaoDitherMotor.Derivativo") { Mode = BindingMode.TwoWay },
                      VDescriptionText = StringsFertil.Derivativo,
                      VAcceptNegative = false,
                      Classes = {"Parametro"},
                    },
                    new TextBoxTypes.NumericNullTextBoxes.FloatNumericNullTextBox()
                    {
                      [!TextBoxTypes.NumericNullTextBoxes.FloatNumericNullTextBox.ValorNumericoProperty] = new Binding("CalibracaoDitherMotor.FiltroF") { Mode = BindingMode.TwoWay },
                      VDescriptionText = StringsFertil.FiltroF,
                      VAcceptNegative = false,
                      Margin = new Thickness(0, 65, 0, 0),
                      Classes = {"Parametro"},
                    },
                    new TextBoxTypes.NumericNullTextBoxes.FloatNumericNullTextBox()
                    {
                      [!TextBoxTypes.NumericNullTextBoxes.FloatNumericNullTextBox.ValorNumericoProperty] = new Binding("CalibracaoDitherMotor.FiltroK") { Mode = BindingMode.TwoWay },
                      VDescriptionText = StringsFertil.FiltroK,
                      VAcceptNegative = false,
                      Classes = {"Parametro"},
                    },
                  }
                },
                new StackPanel()
                {
                  [Grid.ColumnProperty] = 2,
                  Classes = { "Coluna"},
                  Children =                  
                  {
                    new TextBoxTypes.NumericNullTextBoxes.FloatNumericNullTextBox()
                    {
                      // Only PulsosPorVolta in this column goes through CalibracaoDitherMotor.
                      // ZonaMorta, Maximo, Minimo, Inicial and IncrementoMaximo bind straight to
                      // properties of the DataContext itself, so renaming either side of these
                      // paths must be done in both places.
                      [!TextBoxTypes.NumericNullTextBoxes.FloatNumericNullTextBox.ValorNumericoProperty] = new Binding("CalibracaoDitherMotor.PulsosPorVolta") { Mode = BindingMode.TwoWay },
                      VDescriptionText = StringsFertil.PulsosPorVolta,
                      VAcceptNegative = false,
                      Classes = {"Parametro"},
                    },
                    new TextBoxTypes.NumericNullTextBoxes.FloatNumericNullTextBox()
                    {
                      [!TextBoxTypes.NumericNullTextBoxes.FloatNumericNullTextBox.ValorNumericoProperty] = new Binding("ZonaMorta") { Mode = BindingMode.TwoWay },
                      VDescriptionText = StringsFertil.ZonaMorta,
                      VAcceptNegative = false,
                      Classes = {"Parametro"},
                    },
                    new StackPanel()
                    {
                      Orientation = Avalonia.Layout.Orientation.Horizontal,
                      Children =
                      {
                        new TextBoxTypes.NumericNullTextBoxes.FloatNumericNullTextBox()
                        {
                          // A local VWidth of 180 overrides the style's 370. Two boxes of 180 plus
                          // the 10-unit left margin on the second come to 370, so the pair spans
                          // the same width as a single field.
                          [!TextBoxTypes.NumericNullTextBoxes.FloatNumericNullTextBox.ValorNumericoProperty] = new Binding("Maximo") { Mode = BindingMode.TwoWay },
                          VDescriptionText = StringsFertil.Maximo,
                          VWidth = 180,
                          VAcceptNegative = false,
                          Classes = {"Parametro"},
                        },
                        new TextBoxTypes.NumericNullTextBoxes.FloatNumericNullTextBox()
                        {
                          [!TextBoxTypes.NumericNullTextBoxes.FloatNumericNullTextBox.ValorNumericoProperty] = new Binding("Minimo") { Mode = BindingMode.TwoWay },
                          VDescriptionText = StringsFertil.Minimo,
                          VWidth = 180,
                          Margin = new Thickness(10,0,0,0),
                          VAcceptNegative = false,
                          Classes = { "Parametro" },
                        },
                      }
                    },
                    new StackPanel()
                    {
                      Orientation = Avalonia.Layout.Orientation.Horizontal,
                      Children =
                      {
                        new TextBoxTypes.NumericNullTextBoxes.FloatNumericNullTextBox()
                        {
                          // Same 180 plus 10 plus 180 split as the pair above, so both rows align
                          // with the full-width fields in this column.
                          [!TextBoxTypes.NumericNullTextBoxes.FloatNumericNullTextBox.ValorNumericoProperty] = new Binding("Inicial") { Mode = BindingMode.TwoWay },
                          VDescriptionText = StringsFertil.Inicial,
                          VWidth = 180,
                          VAcceptNegative = false,
                          Classes = { "Parametro" },
                        },
                        new TextBoxTypes.NumericNullTextBoxes.FloatNumericNullTextBox()
                        {
                          [!TextBoxTypes.NumericNullTextBoxes.FloatNumericNullTextBox.ValorNumericoProperty] = new Binding("IncrementoMaximo") { Mode = BindingMode.TwoWay },
                          VDescriptionText = StringsFertil.IncrementoMaximo,
                          VWidth = 180,
                          Margin = new Thickness(10, 0, 0, 0),
                          VAcceptNegative = false,
                          Classes = { "Parametro" },
                        },
                      }
                    },
                  }
                },
              }
            },
            new StackPanel()
            {
              [Grid.RowProperty] = 2,
              Orientation = Avalonia.Layout.Orientation.Horizontal,                  
              HorizontalAlignment = Avalonia.Layout.HorizontalAlignment.Right,
              Spacing = 5,
              Margin = new Thickness(0, 22, 48, 48),
              Children =
                {
                  new Solribex.Apresentacao.Avalonia.Buttons.VButton
                  {
                    // The buttons in this row are, from left to right: fetch, change, restore and
                    // save. The first two show the IconeEletronica resource in both states, while
                    // restore and save carry no icon. Save binds IsEnabled to TemEletronica, so it
                    // is usable only while the selection boxes are locked.
                    [Grid.RowProperty] = 1,
                    HorizontalAlignment = Avalonia.Layout.HorizontalAlignment.Right,
                    VerticalAlignment = Avalonia.Layout.VerticalAlignment.Bottom,
                    Margin = new Thickness(0, 0, 16, 0),
                    Width = 172,
                    Height = 72,
                    [!Solribex.Apresentacao.Avalonia.Buttons.VButton.CommandProperty] = new Binding("CommandObterMotorHidraulico"),
                    VText = StringsFertil.Obter,
                    VFontSize=32,
                    VFontWeight = FontWeight.SemiBold,
                    VBorderThickness = new Thickness(2,2,2,2),
                    VCornerRadius = new CornerRadius(100,100,100,100),
                    [Solribex.Apresentacao.Avalonia.Buttons.VButton.VNormalIconOneProperty] = this.FindResource("IconeEletronica"),
                    [Solribex.Apresentacao.Avalonia.Buttons.VButton.VPressedIconOneProperty] = this.FindResource("IconeEletronica"),
                    VNormalBackground = new SolidColorBrush(Color.FromUInt32(0xFF000000)),
                    VNormalBorderBrush = new SolidColorBrush(Color.FromUInt32(0xFF9DFDFF)),
                    VNormalForeground = new SolidColorBrush(Color.FromUInt32(0xFF9DFDFF)),
                    VPressedBackground = new SolidColorBrush(Color.FromUInt32(0xFF43B6DB)),
                    VPressedForeground = new SolidColorBrush(Color.FromUInt32(0xFF000000)),
                    VTextVerticalAlignment = Avalonia.Layout.VerticalAlignment.Center,
                    VTextHorizontalAlignment = Avalonia.Layout.HorizontalAlignment.Center
                  },

                  new Solribex.Apresentacao.Avalonia.Buttons.VButton
                  {
                    [Grid.RowProperty] = 1,
                    HorizontalAlignment = Avalonia.Layout.HorizontalAlignment.Right,
                    VerticalAlignment = Avalonia.Layout.VerticalAlignment.Bottom,
                    Margin = new Thickness(0, 0, 16, 0),
                    Width = 172,
                    Height = 72,
                    [!Solribex.Apresentacao.Avalonia.Buttons.VButton.CommandProperty] = new Binding("CommandSetarConfiguracoesMotorHidraulico"),
                    VText = StringsFertil.Alterar,
                    VFontSize = 32,
                    VFontWeight = FontWeight.SemiBold,
                    VBorderThickness = new Thickness(2, 2, 2, 2),
                    VCornerRadius = new CornerRadius(100, 100, 100, 100),
                    [Solribex.Apresentacao.Avalonia.Buttons.VButton.VNormalIconOneProperty] = this.FindResource("IconeEletronica"),
                    [Solribex.Apresentacao.Avalonia.Buttons.VButton.VPressedIconOneProperty] = this.FindResource("IconeEletronica"),
                    VNormalBackground = new SolidColorBrush(Color.FromUInt32(0xFF000000)),
                    VNormalBorderBrush = new SolidColorBrush(Color.FromUInt32(0xFF9DFDFF)),
                    VNormalForeground = new SolidColorBrush(Color.FromUInt32(0xFF9DFDFF)),
                    VPressedBackground = new SolidColorBrush(Color.FromUInt32(0xFF43B6DB)),
                    VPressedForeground = new SolidColorBrush(Color.FromUInt32(0xFF000000)),
                    VTextVerticalAlignment = Avalonia.Layout.VerticalAlignment.Center,
                    VTextHorizontalAlignment = Avalonia.Layout.HorizontalAlignment.Center
                  },
                  new Solribex.Apresentacao.Avalonia.Buttons.VButton
                  {
                    [Grid.RowProperty] = 1,
                    HorizontalAlignment = Avalonia.Layout.HorizontalAlignment.Right,
                    VerticalAlignment = Avalonia.Layout.VerticalAlignment.Bottom,
                    Margin = new Thickness(0, 0, 16, 0),
                    Width = 172,
                    Height = 72,
                    [!Solribex.Apresentacao.Avalonia.Buttons.VButton.CommandProperty] = new Binding("CommandRestaurarRedefinicoes"),
                    VText = StringsFertil.Restaurar,
                    VFontSize = 32,
                    VFontWeight = FontWeight.SemiBold,
                    VBorderThickness = new Thickness(2, 2, 2, 2),
                    VCornerRadius = new CornerRadius(100, 100, 100, 100),
                    VNormalBackground = new SolidColorBrush(Color.FromUInt32(0xFF000000)),
                    VNormalBorderBrush = new SolidColorBrush(Color.FromUInt32(0xFF9DFDFF)),
                    VNormalForeground = new SolidColorBrush(Color.FromUInt32(0xFF9DFDFF)),
                    VPressedBackground = new SolidColorBrush(Color.FromUInt32(0xFF43B6DB)),
                    VPressedForeground = new SolidColorBrush(Color.FromUInt32(0xFF000000)),
                    VTextVerticalAlignment = Avalonia.Layout.VerticalAlignment.Center,
                    VTextHorizontalAlignment = Avalonia.Layout.HorizontalAlignment.Center
                  },
                  new Solribex.Apresentacao.Avalonia.Buttons.VButton
                  {
                    [Grid.RowProperty] = 1,
                    HorizontalAlignment = Avalonia.Layout.HorizontalAlignment.Right,
                    VerticalAlignment = Avalonia.Layout.VerticalAlignment.Bottom,
                    Width = 172,
                    Height = 72,
                    [!Solribex.Apresentacao.Avalonia.Buttons.VButton.CommandProperty] = new Binding("CommandSalvarMotorHidraulico"),
                    [!IsEnabledProperty] = new Binding("TemEletronica"),
                    VText = StringsFertil.Salvar,
                    VFontSize = 32,
                    VFontWeight = FontWeight.SemiBold,
                    VCornerRadius = new CornerRadius(100, 100, 100, 100),
                    VNormalBackground = new SolidColorBrush(Color.FromUInt32(0xFF5DE4FF)),
                    VNormalForeground = new SolidColorBrush(Color.FromUInt32(0xFF000000)),
                    VPressedBackground = new SolidColorBrush(Color.FromUInt32(0xFF43B6DB)),
                    VPressedForeground = new SolidColorBrush(Color.FromUInt32(0xFF000000)),
                    VTextVerticalAlignment = Avalonia.Layout.VerticalAlignment.Center,
                    VTextHorizontalAlignment = Avalonia.Layout.HorizontalAlignment.Center
                  },
              },

            },
            new Solribex.Apresentacao.Avalonia.Buttons.VButton
            {

              [Grid.RowProperty] = 2,
              Height = 72,
              Width = 172,
              FontFamily = new FontFamily(new System.Uri("avares://Solribex.Maquina.Controladores.ControladorFertil.Apresentacao/ApresentacaoConfiguracaoMotorHidraulicoAvancado.axaml"), "Roboto"),
              HorizontalAlignment = Avalonia.Layout.HorizontalAlignment.Left,
              VerticalAlignment = Avalonia.Layout.VerticalAlignment.Bottom,
              Margin = new Thickness(48,0,0,48),
              VBorderThickness = new Thickness(2, 2, 2, 2),
              VCornerRadius = new CornerRadius(100, 100, 100, 100),
              [!Solribex.Apresentacao.Avalonia.Buttons.VButton.CommandProperty] = new Binding("CommandReiniciarEletronica"),
              VText = StringsFertil.Voltar,
              VFontSize=32,
              VFontWeight = FontWeight.SemiBold,
              VNormalBackground = new SolidColorBrush(Color.FromUInt32(0xFF000000)),
              VNormalBorderBrush = new SolidColorBrush(Color.FromUInt32(0xFF9DFDFF)),
              VNormalForeground = new SolidColorBrush(Color.FromUInt32(0xFF9DFDFF)),
              VPressedBackground = new SolidColorBrush(Color.FromUInt32(0xFF43B6DB)),
              VPressedForeground = new SolidColorBrush(Color.FromUInt32(0xFF000000)),
              VTextVerticalAlignment = Avalonia.Layout.VerticalAlignment.Center,
              VTextHorizontalAlignment = Avalonia.Layout.HorizontalAlignment.Center
            },
            new Border()
            {                  
              Background = new SolidColorBrush(Color.FromUInt32(0xFFE20613)),
              [Grid.RowProperty] = 1,
              Width = 480,
              Height = 110,
              ZIndex = 2,
              VerticalAlignment = Avalonia.Layout.VerticalAlignment.Top,
              HorizontalAlignment = Avalonia.Layout.HorizontalAlignment.Center,
              CornerRadius = new CornerRadius(8,8,8,8),
              Margin = new Thickness(0, 100, 0, 0),
              IsVisible = false,
              [!IsVisibleProperty] = new Binding("SemComunicacao"),
              Child = new StackPanel
              {
                Spacing=5,
                VerticalAlignment = Avalonia.Layout.VerticalAlignment.Center,
                HorizontalAlignment = Avalonia.Layout.HorizontalAlignment.Left,
                Margin = new Thickness(20,20,20,20),
                Children =
                {
                  new TextBlock
                  {
                    // Both banner lines are literal strings, unlike the other labels, which come
                    // from StringsFertil. The banner's border shows only when SemComunicacao is
                    // true. It sits in row 1 with ZIndex 2 and a 100-unit top margin, so it draws
                    // above the button row rather than pushing it aside.
                    Text="Eletrônica Desconectada",
                    TextAlignment = Avalonia.Media.TextAlignment.Left,
                    VerticalAlignment = Avalonia.Layout.VerticalAlignment.Center,
                    FontWeight = FontWeight.Bold,
                    FontSize = 26,
                    Foreground = new SolidColorBrush(Color.FromUInt32(0xFFEFEFEF)),
                  },
                  new TextBlock
                  {
                    Text="Verifique o equipamento",
                    TextAlignment = Avalonia.Media.TextAlignment.Left,
                    FontWeight = FontWeight.Normal,
                    FontSize = 24,
                    Foreground = new SolidColorBrush(Color.FromUInt32(0xFFEFEFEF)),
                  }
                }
              },
            },
            salvarPopUp,

          }
      }

    };

    // Walks the logical tree built from Content, so it has to follow the Content assignment. A
    // decimal box created or inserted after this loop gets no handler. Only the exact decimal box
    // type is matched, so integer boxes would not be covered.
    foreach (var caixaNumerica in this.GetLogicalDescendants().OfType<TextBoxTypes.NumericNullTextBoxes.FloatNumericNullTextBox>())
    {
      // TrocarValorNuloPorZero runs for each decimal box whenever that box raises
      // LosingFocusEvent. Because the handler is added per box, every box reports its own focus
      // loss independently.
      caixaNumerica.AddHandler(InputElement.LosingFocusEvent, TrocarValorNuloPorZero);
    }

    // A new name scope set on this control lets descendants and templates find the dialog host by
    // the name SalvarPopUp.
    var escopoNomes = new NameScope();
    // Register has to run before Complete, because a completed scope accepts no further names. The
    // string must match the key that lookups use, and registering the same name twice in one scope
    // is refused.
    escopoNomes.Register("SalvarPopUp", salvarPopUp);
    NameScope.SetNameScope(this, escopoNomes);
    // Marks the scope as finished, which also releases any lookups that were waiting for a name to
    // appear. No further controls can be registered in it after this call.
    escopoNomes.Complete();
  }
}
