/*
 * Builds the hydraulic motor settings view entirely in code: a two-column grid with product and
 * section pickers on the left, five numeric limit boxes on the right, Back and Save buttons in the
 * footer, and a dialog host that shows the saved notice. Every control binds to its data context
 * by property-path strings, so those strings must match the presentation model's property names.
 * The empty-box handler is attached only after Content is set, because the logical-descendant walk
 * finds only boxes already in the tree. The dialog's content comes from a template whose close
 * button reaches the host through a relative-source binding.
 */
using System.Linq;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Templates;
using Avalonia.Data;
using Avalonia.Layout;
using Avalonia.LogicalTree;
using Avalonia.Media;
using Avalonia.Media.Immutable;
using Solribex.Apresentacao.Avalonia.Buttons;
using Solribex.Apresentacao.Avalonia.Inputs;
using Solribex.Apresentacao.Avalonia.Inputs.TextBoxTypes.NumericNullTextBoxes;
using Solribex.Apresentacao.Avalonia.Layout;
using Solribex.Apresentacao.Avalonia.PopUp.DialogHostComp;
using Solribex.Apresentacao.Avalonia.Preview;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao;
using Solribex.Maquina.Cadastro.ServicoAplicacao.DominioControlador.ModuloFertil.TiposControlador;

namespace Solribex.Maquina.Controladores.ControladorFertil.Apresentacao
{
    public partial class ApresentacaoConfiguracaoMotorHidraulico : UserControl<ModeloApresentacaoConfiguracaoMotorHidraulico, IdentidadeTipoControladorFertil, Void>
    {
        public ApresentacaoConfiguracaoMotorHidraulico()
        {
            // The controls, bindings and handlers the view uses are all created by the
            // InitializeComponent defined below.
            InitializeComponent();
        }

        /// <summary>
        /// Placed last in the grid with a column span of 2 and ZIndex 999, so its overlay covers
        /// both columns and draws above the other children.
        /// </summary>
        private DialogHost SalvarPopUp;

        /// <summary>A vista: produto e seção, os limites da saída do motor, Voltar e Salvar, e o aviso de configuração salva.</summary>
        private void InitializeComponent()
        {
            SalvarPopUp = new DialogHost
            {
                Name = "SalvarPopUp",
                DialogContentTemplate = CriarTemplateConfiguracaoSalva(),
                [Grid.ColumnSpanProperty] = 2,
                ZIndex = 999,
            };

            Content = new SolribexLayout
            {
                Title = StringsFertil.MotorHidraulico,
                Content = new Grid
                {
                    ColumnDefinitions = new ColumnDefinitions("*,*"),
                    Margin = new Thickness(48, 40, 48, 0),
                    Children =
                    {
                        new StackPanel
                        {
                            Spacing = 30,
                            Children =
                            {
                                CriarSeletor(StringsFertil.Produto, "Produtos", "Produto"),
                                CriarSeletor(StringsFertil.Secao, "Secoes", "Secao"),
                            }
                        },
                        new StackPanel
                        {
                            [Grid.ColumnProperty] = 1,
                            Spacing = 30,
                            Children =
                            {
                                CriarCaixa(StringsFertil.ZonaMorta, "ZonaMorta", 370),
                                new StackPanel
                                {
                                    Orientation = Orientation.Horizontal,
                                    Spacing = 10,
                                    Children = { CriarCaixa(StringsFertil.Maximo, "Maximo", 180), CriarCaixa(StringsFertil.Minimo, "Minimo", 180) }
                                },
                                new StackPanel
                                {
                                    Orientation = Orientation.Horizontal,
                                    Spacing = 10,
                                    Children = { CriarCaixa(StringsFertil.Inicial, "Inicial", 180), CriarCaixa(StringsFertil.IncrementoMaximo, "IncrementoMaximo", 180) }
                                },
                            }
                        },
                        SalvarPopUp,
                    }
                },
                FooterContent = new Panel
                {
                    Children =
                    {
                        CriarBotao(StringsFertil.Voltar, "ComandoVoltar", HorizontalAlignment.Left, 0xFF040404, 0xFF9DFDFF),
                        CriarBotao(StringsFertil.Salvar, "CommandSalvarMotorHidraulico", HorizontalAlignment.Right, 0xFF5DE4FF, 0xFF040404),
                    }
                },
            };

            // Caixa esvaziada vira 0 ao perder o foco, a mesma regra da tela avançada para o mesmo registro.
            foreach (var caixa in this.GetLogicalDescendants().OfType<FloatNumericNullTextBox>())
                caixa.AddHandler(LosingFocusEvent, ApresentacaoConfiguracaoMotorHidraulicoAvancado.TrocarValorNuloPorZero);
        }

        /// <summary>
        /// itens and selecionado are property paths on the data context: the first supplies the
        /// list, the second the chosen entry. The fixed width of 370 matches the single-width boxes
        /// on the right.
        /// </summary>
        private static VComboBox CriarSeletor(string descricao, string itens, string selecionado) => new VComboBox
        {
            [!VComboBox.ItemsSourceProperty] = new Binding(itens),
            [!VComboBox.SelectedItemProperty] = new Binding(selecionado),
            HorizontalAlignment = HorizontalAlignment.Left,
            VDescriptionText = descricao,
            VIsDescriptionVisible = true,
            VWidth = 370,
            VHeight = 70,
            VContentFontSize = 32,
            VDescriptionFontSize = 30,
            CornerRadius = new CornerRadius(14),
            BorderThickness = new Thickness(2),
            BorderBrush = new ImmutableSolidColorBrush(0xFF9DFDFF),
        };

        /// <summary>
        /// The binding is TwoWay, so typed values flow back to the model, and negatives are
        /// refused. With largura 180, the paired rows measure 180 + 10 spacing + 180 = 370, lining
        /// up with the 370-wide dead-zone box.
        /// </summary>
        private static FloatNumericNullTextBox CriarCaixa(string descricao, string caminho, double largura) => new FloatNumericNullTextBox
        {
            [!FloatNumericNullTextBox.ValorNumericoProperty] = new Binding(caminho) { Mode = BindingMode.TwoWay },
            HorizontalAlignment = HorizontalAlignment.Left,
            VDescriptionText = descricao,
            VAcceptNegative = false,
            VWidth = largura,
            VHeight = 70,
            VIsDescriptionVisible = true,
            VContentFontSize = 32,
            VDescriptionFontSize = 30,
        };

        /// <summary>
        /// comando is a property path to the command on the data context. fundo and frente are ARGB
        /// values for the normal background and foreground; the border and pressed colors are the
        /// same for both footer buttons.
        /// </summary>
        private static VButton CriarBotao(string texto, string comando, HorizontalAlignment lado, uint fundo, uint frente) => new VButton
        {
            [!Button.CommandProperty] = new Binding(comando),
            Height = 70,
            Width = 172,
            HorizontalAlignment = lado,
            VerticalAlignment = VerticalAlignment.Bottom,
            Margin = new Thickness(48, 0, 48, 48),
            VText = texto,
            VFontSize = 32,
            VFontWeight = FontWeight.SemiBold,
            VBorderThickness = new Thickness(2),
            VCornerRadius = new CornerRadius(100),
            VNormalBackground = new ImmutableSolidColorBrush(fundo),
            VNormalBorderBrush = new ImmutableSolidColorBrush(0xFF9DFDFF),
            VNormalForeground = new ImmutableSolidColorBrush(frente),
            VPressedBackground = new ImmutableSolidColorBrush(0xFF43B6DB),
            VPressedForeground = new ImmutableSolidColorBrush(0xFF040404),
        };

        /// <summary>
        /// An instance method rather than static, because the close button's Click handler belongs
        /// to this view.
        /// </summary>
        private IDataTemplate CriarTemplateConfiguracaoSalva()
        {
            // Both parameters are ignored, so the same tree is built for any dialog content, and a
            // fresh set of controls is created each time the template is applied.
            return new FuncDataTemplate<object>((_, _) =>
            {
                var painel = new StackPanel();

                painel.Children.Add(new TextBlock
                {
                    FontSize = 38,
                    FontWeight = FontWeight.SemiBold,
                    Foreground = new ImmutableSolidColorBrush(0xFFFFFFFF),
                    HorizontalAlignment = HorizontalAlignment.Center,
                    Margin = new Thickness(0, 24, 0, 24),
                    Text = StringsFertil.Sucesso
                });

                painel.Children.Add(new TextBlock
                {
                    FontSize = 34,
                    FontWeight = FontWeight.Normal,
                    Foreground = new ImmutableSolidColorBrush(0xFFFFFFFF),
                    HorizontalAlignment = HorizontalAlignment.Center,
                    Margin = new Thickness(0, 0, 0, 24),
                    Text = StringsFertil.ConfigAppSalvas
                });

                var botaoFechar = new VButton
                {
                    Height = 70,
                    VCornerRadius = new CornerRadius(8),
                    VFontSize = 32,
                    VNormalBackground = new ImmutableSolidColorBrush(0xFF5DE4FF),
                    VNormalForeground = new ImmutableSolidColorBrush(0xFF000000),
                    VPressedBackground = new ImmutableSolidColorBrush(0xFF43B6DB),
                    VPressedForeground = new ImmutableSolidColorBrush(0xFF000000),
                    VText = StringsFertil.Fechar,
                    VTextHorizontalAlignment = HorizontalAlignment.Center,
                    VTextVerticalAlignment = VerticalAlignment.Center,
                    Width = 350
                };
                // The command is found by walking up to the nearest DialogHost ancestor, so it
                // resolves only once this content is shown inside the host.
                botaoFechar.Bind(Button.CommandProperty, new Binding("CloseDialogCommand") { RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor) { AncestorType = typeof(DialogHost) } });
                // Click also runs this view's handler, in addition to the bound close command.
                botaoFechar.Click += FecharPopUp_OnClick;
                painel.Children.Add(botaoFechar);

                // The panel has a fixed 860 by 257 size regardless of the text length.
                return new Border
                {
                    Background = new ImmutableSolidColorBrush(0xFF101010),
                    CornerRadius = new CornerRadius(12),
                    Height = 257,
                    Width = 860,
                    Child = painel
                };
            });
        }
    }
}
