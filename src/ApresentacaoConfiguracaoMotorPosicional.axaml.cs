/*
 * Builds in code a fixed 1280-wide screen for one positional fertilizer motor: a section column, a
 * product column and numeric fields for the motor's gains, pulses per turn and minimum starting
 * PWM. On opening, and whenever the section changes, it sends a configuration query (F013) over
 * the model's connection and loads the returned PWM into the model. Every model property change
 * rebuilds an F015 update message. CarregarMensagemSaidaNaViewbox renders that message as
 * translated JSON and hex for preview, and restores the stored PWM when the motor does not answer.
 * Enviar sends the F015 and, if the response is valid, stores it per motor id.
 */
using System;
using System.IO;
using System.Threading.Tasks;

using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Data;
using Avalonia.Input;
using Avalonia.Input.TextInput;
using Avalonia.Interactivity;
using Avalonia.Layout;
using Avalonia.Markup.Xaml;
using Avalonia.Media;
using Avalonia.Media.Immutable;
using Avalonia.Media.Imaging;
using Avalonia.Platform;
using Avalonia.Styling;
using Avalonia.Threading;

using Bib.Comunicacao.ProtocoloFertil.MensagemEventoChanged;
using Bib.Comunicacao.ProtocoloFertil.MensagemEventoChanged.Otimizacoes.MensagemMotor;

using Solribex.Apresentacao.Avalonia.Buttons;
using Solribex.Apresentacao.Avalonia.Headers;
using Solribex.Apresentacao.Avalonia.Inputs;
using Solribex.Apresentacao.Avalonia.Inputs.TextBoxTypes;
using Solribex.Apresentacao.Avalonia.Inputs.TextBoxTypes.NumericNullTextBoxes;
using Solribex.Apresentacao.Avalonia.PopUp.DialogHostComp;
using Solribex.Apresentacao.Avalonia.Preview;
using Solribex.Apresentacao.Avalonia.Telas;
using Solribex.Infraestrutura.Dependency.ContainerIOC;
using Solribex.Maquina.Cadastro.ModeloAplicacao.TelaConfigServico.ValidacoesCriticas;
using Solribex.Maquina.Cadastro.ServicoAplicacao.ComunicacaoController.ValidacaoFramesReceive;
using Solribex.Maquina.Cadastro.ServicoAplicacao.DominioControlador.ModuloFertil.TiposControlador;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao;
using Solribex.Maquina.Embarcado.Componentes.Comandos.ComandosMotor;
using Solribex.Maquina.Embarcado.Componentes.Estruturas.EstruturasMotor;
using Solribex.Maquina.Embarcado.Componentes.Mensagens.Mensagens.MensagensMotor;

namespace Solribex.Maquina.Controladores.ControladorFertil.Apresentacao
{
    public partial class ApresentacaoConfiguracaoMotorPosicional : UserControl<ModeloApresentacaoConfiguracaoMotorPosicional, IdentidadeTipoControladorFertil, Void>
    {
        /// <summary>
        /// Last F013 query built by ConsultarConfigMotor; CarregarMensagemSaidaNaViewbox resends
        /// it, so the query must have been built before any preview.
        /// </summary>
        private MensagemMensagensMotorEnvioF013ConsultarConfigMotorPorIdModulo? _mensagemMensagensMotorConfigMotorPorIdModulo;
        /// <summary>
        /// Update message that mirrors the model; AtualizarMensagemSaida replaces it on every model
        /// change, and Enviar sends whatever instance is current.
        /// </summary>
        private MensagemMensagensMotorEnvioF015AtualizarConfigMotorPorIdModulo? _mensagemMensagensMotorEnvioF015AtualizarConfigMotorPorIdModulo;
        /// <summary>
        /// Dialog host created in InitializeComponent; the popups and OnLoaded depend on it being
        /// set there.
        /// </summary>
        private DialogHost SalvarPopUp;
        public ApresentacaoConfiguracaoMotorPosicional()
        {
            // The XAML load runs first; the tree built by InitializeComponent then replaces
            // Content, so the code-built layout is what shows.
            AvaloniaXamlLoader.Load(this);
            // The model must exist before InitializeComponent, because the query and bindings
            // below read ModeloApresentacao.
            Model = new ModeloApresentacaoConfiguracaoMotorPosicional();
            InitializeComponent();
            DataContext = ModeloApresentacao;

            _mensagemMensagensMotorEnvioF015AtualizarConfigMotorPorIdModulo = new MensagemMensagensMotorEnvioF015AtualizarConfigMotorPorIdModulo();
            // Every message built here uses CRC type 7, as do the query in ConsultarConfigMotor
            // and the rebuild in AtualizarMensagemSaida.
            _mensagemMensagensMotorEnvioF015AtualizarConfigMotorPorIdModulo.TipoCrc = 7;

            // Synchronous round trip on the constructing thread; a null result leaves the model's
            // PWM as it was.
            MensagemMensagensMotorRecebimentoF014RetornoConsultarConfigMotorPorIdModulo? mensagemMensagensMotorRecebimentoF014RetornoConsultarConfigMotorPorIdModulo = ConsultarConfigMotor();

            if (mensagemMensagensMotorRecebimentoF014RetornoConsultarConfigMotorPorIdModulo != null)
            {
                // When the motor answers, a fresh model is created that copies the selections and
                // connection and takes only the PWM from the F014 body; the other fields keep
                // their defaults.
                ModeloApresentacao = new ModeloApresentacaoConfiguracaoMotorPosicional()
                {
                    Produto = ModeloApresentacao.Produto,
                    Eixo = ModeloApresentacao.Eixo,
                    Ganhos = ModeloApresentacao.Ganhos,
                    RotacoesPulsos = ModeloApresentacao.RotacoesPulsos,
                    ConexaoAmigavel = ModeloApresentacao.ConexaoAmigavel,
                    ModuloControlador = ModeloApresentacao.ModuloControlador,
                    PWM_Minimo_Inicial = mensagemMensagensMotorRecebimentoF014RetornoConsultarConfigMotorPorIdModulo.CorpoOtimizado.PWM_Minimo_Inicial
                };
            }
            // Attached after the possible model replacement so both handlers observe the model
            // that stays in use.
            ModeloApresentacao.PropertyChanged += (sender, e) => AtualizarMensagemSaida();
            // Only a section change triggers a new query; edits to other fields just rebuild the
            // F015 through the handler above.
            ModeloApresentacao.PropertyChanged += (sender, e) => { if (e.PropertyName == nameof(ModeloApresentacao.ModuloControlador)) LerMotorDaSecao(); };
            // Seeds the first F015 from the model directly, because no PropertyChanged has fired
            // yet to run AtualizarMensagemSaida.
            _mensagemMensagensMotorEnvioF015AtualizarConfigMotorPorIdModulo.CorpoOtimizado.Motorid = ModeloApresentacao.ModuloControlador.Id;
            _mensagemMensagensMotorEnvioF015AtualizarConfigMotorPorIdModulo.CorpoOtimizado.PWM_Minimo_Inicial = ModeloApresentacao.PWM_Minimo_Inicial;
            
            // Not awaited: the preview work runs on a pool thread, and the constructor returns
            // before it finishes.
            CarregarMensagemSaidaNaViewbox();
        }

        /// <summary>Consulta a configuração do motor da seção (F013); a resposta é a F014 com o PWM guardado nele, ou nula se ele não responde.</summary>
        private MensagemMensagensMotorRecebimentoF014RetornoConsultarConfigMotorPorIdModulo? ConsultarConfigMotor()
        {
            // Each call builds a new query and keeps it in the field, so a later preview queries
            // the motor of the most recently selected section.
            _mensagemMensagensMotorConfigMotorPorIdModulo = new MensagemMensagensMotorEnvioF013ConsultarConfigMotorPorIdModulo();
            _mensagemMensagensMotorConfigMotorPorIdModulo.TipoCrc = 7;
            _mensagemMensagensMotorConfigMotorPorIdModulo.CorpoOtimizado.Motorid = ModeloApresentacao.ModuloControlador.Id;

            ClienteComando clienteComando = new ClienteComando();
            // The response is deserialized as ResponseComandoMotor; a body other than F014 makes
            // the cast below yield null, just like no response.
            SerializacaoEthernet serializacaoEthernet = ContainerIOCCliente.ContainerService.GetService<SerializacaoEthernet>();
            ResponseComandoMotor? responseComandoMotor = serializacaoEthernet.DesserializarResponsaveis<ResponseComandoMotor>(clienteComando.ComandoBytesRetorno(ModeloApresentacao.ConexaoAmigavel.ModeloConexaoAmigavelBase,
                                                                                                      ModeloApresentacao.ConexaoAmigavel, serializacaoEthernet.Serializar(_mensagemMensagensMotorConfigMotorPorIdModulo)));
            return responseComandoMotor?.MensagemEvento as MensagemMensagensMotorRecebimentoF014RetornoConsultarConfigMotorPorIdModulo;
        }

        /// <summary>Escolhida outra seção: lê o PWM do seu motor como o construtor (0 se ele não responde) e mostra a troca ou a falha.</summary>
        private void LerMotorDaSecao()
        {
            // With no answer, the PWM drops to 0 instead of keeping the previous section's value.
            // Setting it raises PropertyChanged, which rebuilds the F015 before the preview runs.
            ModeloApresentacao.PWM_Minimo_Inicial = ConsultarConfigMotor()?.CorpoOtimizado.PWM_Minimo_Inicial ?? 0;
            CarregarMensagemSaidaNaViewbox();
        }

        /// <summary>
        /// Sets only the dialog host; it runs none of the model, layout or query setup done by the
        /// public constructor.
        /// </summary>
        protected ApresentacaoConfiguracaoMotorPosicional(DialogHost salvarPopUp)
        {
            SalvarPopUp = salvarPopUp;
        }

        protected override void OnLoaded(RoutedEventArgs e)
        {
            base.OnLoaded(e);

            // Wired on load so the model's save and failure actions open the host that
            // InitializeComponent assigned to SalvarPopUp.
            ModeloApresentacao.ShowPopupSalvar = SalvarPopUp.OpenDialogCommand;
            ModeloApresentacao.ShowPopupFalha = () => SalvarPopUp.ExibirPopUp("SalvarPopUp", $"Falha ao validar o comando!");

        }

        /// <summary>
        /// Closing the popup runs the model's back command; no message is sent.
        /// </summary>
        private void FecharPopUp_OnClick(object? sender, RoutedEventArgs e) => ModeloApresentacao.ComandoVoltar.Execute();

        /// <summary>
        /// Builds the whole visual tree in code. The grid is 1280 wide with a 64-high header row
        /// and a 736-high body row. It sits inside a Viewbox, so the fixed 1280×800 layout scales
        /// to the window.
        /// </summary>
        private void InitializeComponent()
        {
            IBrush azulClaro = new ImmutableSolidColorBrush(0xFF5DE4FFu);
            IBrush azulPressionado = new ImmutableSolidColorBrush(0xFF43B6DBu);
            IBrush cianoVoltar = new ImmutableSolidColorBrush(0xFF9DFDFFu);
            IBrush textoAviso = new ImmutableSolidColorBrush(0xFFEFEFEFu);

            CarregarEstilos(azulClaro);

            Grid grade = new Grid
            {
                Background = new ImmutableSolidColorBrush(0xFF040404u),
                RowDefinitions = new RowDefinitions("64,736"),
                Width = 1280
            };

            VHeader cabecalho = new VHeader
            {
                VButtonIconTwoForeground = new ImmutableSolidColorBrush(0xFFFC1D2Fu),
                VButtonNormalBackground = Brushes.Transparent,
                VButtonPressedBackground = Brushes.Transparent,
                VButtonSolribexHeight = 50,
                VFirstText = StringsFertil.ConfigFertilMotorEletricoTitulo,
                VHeaderBackground = Brushes.Black,
                VIconsPartWidth = 264,
                VIsFirstTextVisible = true,
                VIsSecondTextVisible = true,
                VTextsFontSize = 32,
                VTextsFontWeight = FontWeight.Medium,
                VTextsForeground = azulClaro,
                VTextsWidth = 767,
                VerticalAlignment = VerticalAlignment.Top
            };
            cabecalho.Bind(VHeader.VButtonIconTwoProperty, cabecalho.GetResourceObservable("nameSolribex"));
            Grid.SetRow(cabecalho, 0);
            grade.Children.Add(cabecalho);

            StackPanel colunas = new StackPanel
            {
                Orientation = Orientation.Horizontal,
                HorizontalAlignment = HorizontalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Top,
                Margin = new Thickness(0, 20, 0, 0)
            };
            Grid.SetRow(colunas, 1);

            using Stream arteMotor = AssetLoader.Open(new Uri("avares://Solribex.Maquina.Apresentacao.Avalonia/Assets/motor.png"));
            Image imagemSecao = new Image
            {
                Source = new Bitmap(arteMotor)
            };
            imagemSecao.Classes.Add("IconeProdutoMotor");
            colunas.Children.Add(CriarColuna(imagemSecao, "Seção", "Eixos", "Eixo"));

            PathIcon iconeProduto = new PathIcon();
            iconeProduto.Classes.Add("IconeProdutoMotor");
            if (this.TryFindResource("Produto", out object? produto))
            {
                iconeProduto.SetValue(PathIcon.DataProperty, produto);
            }
            colunas.Children.Add(CriarColuna(iconeProduto, "Produto", "Produtos", "Produto"));

            StackPanel parametros = new StackPanel();
            parametros.Classes.Add("Coluna");
            parametros.Classes.Add("Parametros");
            parametros.Children.Add(CriarParametro(StringsFertil.ConfigFertilMotorEletricoProporcional, "ConfiguracaoMotor.Proporcional"));
            parametros.Children.Add(CriarParametrosMetade(
                CriarParametro(StringsFertil.ConfigFertilMotorEletricoIntegralR, "ConfiguracaoMotor.IntegralR", "Metade", "Esquerda"),
                CriarParametro(StringsFertil.ConfigFertilMotorEletricoIntegralF, "ConfiguracaoMotor.IntegralF", "Metade", "Direita")));
            parametros.Children.Add(CriarParametrosMetade(
                CriarParametro(StringsFertil.ConfigFertilMotorEletricoDerivaR, "ConfiguracaoMotor.DerivaR", "Metade", "Esquerda"),
                CriarParametro(StringsFertil.ConfigFertilMotorEletricoDerivaF, "ConfiguracaoMotor.DerivaF", "Metade", "Direita")));
            parametros.Children.Add(CriarParametro(StringsFertil.ConfigFertilMotorEletricoPulsosVolta, "ConfiguracaoMotor.PulsosVolta"));
            parametros.Children.Add(CriarParametro(StringsFertil.ConfigFertilMotorEletricoMinimoInicial, "ConfiguracaoMotor.MinimoInicial"));
            colunas.Children.Add(parametros);
            grade.Children.Add(colunas);

            StackPanel botoes = new StackPanel
            {
                Orientation = Orientation.Horizontal,
                HorizontalAlignment = HorizontalAlignment.Right,
                Margin = new Thickness(0, 22, 48, 48)
            };
            Grid.SetRow(botoes, 1);

            VButton botaoEnviar = CriarBotao(StringsFertil.Enviar, "EnviarCommand", azulClaro, Brushes.Black, azulPressionado);
            botaoEnviar.Margin = new Thickness(0, 0, 16, 0);
            botaoEnviar.AddHandler(Button.ClickEvent, (EventHandler<ClickEventArgs>)OnClickEnviar);
            botoes.Children.Add(botaoEnviar);

            VButton botaoSalvar = CriarBotao(StringsFertil.Salvar, "SalvarCommand", azulClaro, Brushes.Black, azulPressionado);
            botaoSalvar.Bind(InputElement.IsEnabledProperty, new Binding("PodeSalvar"));
            botoes.Children.Add(botaoSalvar);
            grade.Children.Add(botoes);

            VButton botaoVoltar = CriarBotao(StringsFertil.Voltar, "VoltarCommand", Brushes.Black, cianoVoltar, azulPressionado);
            botaoVoltar.FontFamily = new FontFamily("Roboto");
            botaoVoltar.HorizontalAlignment = HorizontalAlignment.Left;
            botaoVoltar.Margin = new Thickness(48, 0, 0, 48);
            botaoVoltar.VBorderThickness = new Thickness(2);
            botaoVoltar.VNormalBorderBrush = cianoVoltar;
            botaoVoltar.AddHandler(Button.ClickEvent, (EventHandler<ClickEventArgs>)OnClickVoltarPosicaoAngular);
            grade.Children.Add(botaoVoltar);

            StackPanel conteudoAviso = new StackPanel
            {
                HorizontalAlignment = HorizontalAlignment.Left,
                Margin = new Thickness(20),
                Spacing = 5,
                VerticalAlignment = VerticalAlignment.Center
            };
            conteudoAviso.Children.Add(new TextBlock
            {
                FontSize = 26,
                FontWeight = FontWeight.Bold,
                Foreground = textoAviso,
                Text = "Eletrônica Desconectada",
                TextAlignment = TextAlignment.Left,
                VerticalAlignment = VerticalAlignment.Center
            });
            conteudoAviso.Children.Add(new TextBlock
            {
                FontSize = 24,
                FontWeight = FontWeight.Normal,
                Foreground = textoAviso,
                Text = "Verifique o equipamento",
                TextAlignment = TextAlignment.Left
            });

            Border aviso = new Border
            {
                Background = new ImmutableSolidColorBrush(0xFFE20613u),
                CornerRadius = new CornerRadius(8),
                Height = 110,
                HorizontalAlignment = HorizontalAlignment.Center,
                IsVisible = false,
                Margin = new Thickness(0, 100, 0, 0),
                VerticalAlignment = VerticalAlignment.Top,
                Width = 480,
                ZIndex = 2,
                Child = conteudoAviso
            };
            aviso.Bind(IsVisibleProperty, new Binding("MensagemSaida.FalhaNaComunicacao"));
            Grid.SetRow(aviso, 1);
            grade.Children.Add(aviso);

            DialogHost salvarPopUp = new DialogHost
            {
                Background = Brushes.Transparent,
                ZIndex = 2,
                Name = "SalvarPopUp"
            };
            SalvarPopUp = salvarPopUp;
            if (this.TryFindResource("PopUpSalvar", out object? popUpSalvar))
            {
                salvarPopUp.SetValue(DialogHost.DialogContentTemplateProperty, popUpSalvar);
            }
            Grid.SetRow(salvarPopUp, 0);
            Grid.SetRowSpan(salvarPopUp, 2);
            grade.Children.Add(salvarPopUp);

            Content = new Viewbox { Child = grade };

            NameScope nomes = new NameScope();
            nomes.Register("SalvarPopUp", salvarPopUp);
            NameScope.SetNameScope(this, nomes);
            nomes.Complete();
        }

        /// <summary>
        /// Registers class-based styles on this control. More specific selectors override the
        /// general ones: a plain Coluna is 350 wide, while Coluna plus Parametros is 400.
        /// </summary>
        private void CarregarEstilos(IBrush azulClaro)
        {
            Styles.Add(new Style(x => x.OfType<StackPanel>().Class("Coluna"))
            {
                Setters =
                {
                    new Setter(Panel.BackgroundProperty, Brushes.Transparent),
                    new Setter(Layoutable.WidthProperty, 350d),
                    new Setter(Layoutable.HeightProperty, 500d),
                    new Setter(Layoutable.MarginProperty, new Thickness(20, 30, 20, 0)),
                    new Setter(Layoutable.VerticalAlignmentProperty, VerticalAlignment.Top),
                    new Setter(StackPanel.OrientationProperty, Orientation.Vertical)
                }
            });

            // Widens only the parameters column so its 400-wide text boxes fit.
            Styles.Add(new Style(x => x.OfType<StackPanel>().Class("Coluna").Class("Parametros"))
            {
                Setters =
                {
                    new Setter(Layoutable.WidthProperty, 400d)
                }
            });

            // Framed card around each column icon; CriarColuna puts its Border in this class.
            Styles.Add(new Style(x => x.OfType<Border>().Class("IconeProdutoMotor"))
            {
                Setters =
                {
                    new Setter(Layoutable.HeightProperty, 390d),
                    new Setter(Layoutable.WidthProperty, 330d),
                    new Setter(Layoutable.MarginProperty, new Thickness(0)),
                    new Setter(Border.BorderBrushProperty, azulClaro),
                    new Setter(Border.BorderThicknessProperty, new Thickness(5)),
                    new Setter(Border.CornerRadiusProperty, new CornerRadius(10)),
                    new Setter(Border.BackgroundProperty, new ImmutableSolidColorBrush(0x8000576Fu)),
                    new Setter(Layoutable.VerticalAlignmentProperty, VerticalAlignment.Center),
                    new Setter(Layoutable.HorizontalAlignmentProperty, HorizontalAlignment.Center)
                }
            });

            // The PathIcon, Image and TextBlock styles share the class name but differ by type, so
            // each part of a card gets its own size.
            Styles.Add(new Style(x => x.OfType<PathIcon>().Class("IconeProdutoMotor"))
            {
                Setters =
                {
                    new Setter(Layoutable.HeightProperty, 170d),
                    new Setter(Layoutable.WidthProperty, 190d),
                    new Setter(Layoutable.MarginProperty, new Thickness(0, 57, 0, 0)),
                    new Setter(Layoutable.VerticalAlignmentProperty, VerticalAlignment.Top)
                }
            });

            Styles.Add(new Style(x => x.OfType<Image>().Class("IconeProdutoMotor"))
            {
                Setters =
                {
                    new Setter(Layoutable.HeightProperty, 170d),
                    new Setter(Layoutable.MarginProperty, new Thickness(0, 57, 0, 0)),
                    new Setter(Layoutable.VerticalAlignmentProperty, VerticalAlignment.Top)
                }
            });

            Styles.Add(new Style(x => x.OfType<TextBlock>().Class("IconeProdutoMotor"))
            {
                Setters =
                {
                    new Setter(TextBlock.FontSizeProperty, 43d),
                    new Setter(Layoutable.HorizontalAlignmentProperty, HorizontalAlignment.Center),
                    new Setter(Layoutable.MarginProperty, new Thickness(0, 40, 0, 0))
                }
            });

            Styles.Add(new Style(x => x.OfType<VComboBox>().Class("ProdutoMotor"))
            {
                Setters =
                {
                    new Setter(Layoutable.WidthProperty, 350d),
                    new Setter(TemplatedControl.CornerRadiusProperty, new CornerRadius(10)),
                    new Setter(TemplatedControl.FontSizeProperty, 32d),
                    new Setter(Layoutable.MarginProperty, new Thickness(0, 40, 0, 0)),
                    new Setter(VComboBox.VIsDescriptionVisibleProperty, false),
                    new Setter(Layoutable.HorizontalAlignmentProperty, HorizontalAlignment.Center),
                    new Setter(ComboBox.HorizontalContentAlignmentProperty, HorizontalAlignment.Center)
                }
            });

            // Base look of every numeric field; the Metade styles below change only width and
            // margin.
            Styles.Add(new Style(x => x.OfType<FloatNumericNullTextBox>().Class("Parametro"))
            {
                Setters =
                {
                    new Setter(TextInputOptions.ContentTypeProperty, TextInputContentType.Number),
                    new Setter(TemplatedControl.BackgroundProperty, Brushes.Transparent),
                    new Setter(Layoutable.MarginProperty, new Thickness(0, 0, 0, 40)),
                    new Setter(Layoutable.HorizontalAlignmentProperty, HorizontalAlignment.Left),
                    new Setter(TextBoxProperties.VBorderThicknessProperty, new Thickness(2)),
                    new Setter(TextBoxProperties.VBorderThicknessFocusProperty, new Thickness(4)),
                    new Setter(TextBoxProperties.VContentFontSizeProperty, 32d),
                    new Setter(TextBoxProperties.VContentFontWeightProperty, FontWeight.Normal),
                    new Setter(TextBoxProperties.VCornerRadiusProperty, new CornerRadius(8)),
                    new Setter(TextBoxProperties.VDescriptionFontSizeProperty, 28d),
                    new Setter(TextBoxProperties.VDescriptionFontWeightProperty, FontWeight.Normal),
                    new Setter(TextBoxProperties.VHeightProperty, 67d),
                    new Setter(TextBoxProperties.VIsDescriptionVisibleProperty, true),
                    new Setter(TextBoxProperties.VTextBoxPaddingProperty, new Thickness(14, 0, 0, 0)),
                    new Setter(TextBoxProperties.VTextBoxTextAlignmentProperty, TextAlignment.Left),
                    new Setter(TextBoxProperties.VTextForegroundProperty, Brushes.White),
                    new Setter(TextBoxProperties.VTextWatermarkProperty, ""),
                    new Setter(TextBoxProperties.VWidthProperty, 400d)
                }
            });

            Styles.Add(new Style(x => x.OfType<StackPanel>().Class("ParametroMetade"))
            {
                Setters =
                {
                    new Setter(Layoutable.MarginProperty, new Thickness(0, 0, 0, 40))
                }
            });

            // Two half fields sit side by side: 190 + 10 right margin + 10 left margin + 190 =
            // 400, the full field width.
            Styles.Add(new Style(x => x.OfType<FloatNumericNullTextBox>().Class("Parametro").Class("Metade"))
            {
                Setters =
                {
                    new Setter(TextBoxProperties.VWidthProperty, 190d)
                }
            });

            Styles.Add(new Style(x => x.OfType<FloatNumericNullTextBox>().Class("Parametro").Class("Metade").Class("Esquerda"))
            {
                Setters =
                {
                    new Setter(Layoutable.MarginProperty, new Thickness(0, 0, 10, 0))
                }
            });

            Styles.Add(new Style(x => x.OfType<FloatNumericNullTextBox>().Class("Parametro").Class("Metade").Class("Direita"))
            {
                Setters =
                {
                    new Setter(Layoutable.MarginProperty, new Thickness(10, 0, 0, 0))
                }
            });
        }

        /// <summary>
        /// One selection column: a framed icon with its title, above a combo box. Its items and
        /// selected value bind to the given model paths, for example "Eixos" and "Eixo" for the
        /// section.
        /// </summary>
        private static StackPanel CriarColuna(Control icone, string titulo, string caminhoItens, string caminhoSelecionado)
        {
            TextBlock textoIcone = new TextBlock { Text = titulo };
            textoIcone.Classes.Add("IconeProdutoMotor");

            StackPanel conteudoIcone = new StackPanel { Orientation = Orientation.Vertical };
            conteudoIcone.Children.Add(icone);
            conteudoIcone.Children.Add(textoIcone);

            Border moldura = new Border { Child = conteudoIcone };
            moldura.Classes.Add("IconeProdutoMotor");

            VComboBox selecao = new VComboBox
            {
                VWidth = 330,
                VHeight = 70,
                VContentFontSize = 32
            };
            selecao.Classes.Add("ProdutoMotor");
            // Bound by path name against the DataContext, so a wrong path shows an empty list
            // without any error.
            selecao.Bind(ItemsControl.ItemsSourceProperty, new Binding(caminhoItens));
            selecao.Bind(SelectingItemsControl.SelectedItemProperty, new Binding(caminhoSelecionado));

            StackPanel coluna = new StackPanel();
            coluna.Classes.Add("Coluna");
            coluna.Children.Add(moldura);
            coluna.Children.Add(selecao);
            return coluna;
        }

        /// <summary>
        /// Numeric field bound two-way to a model path, so edits raise PropertyChanged and rebuild
        /// the F015. Extra classes such as "Metade", "Esquerda" select the half-width styles.
        /// </summary>
        private static FloatNumericNullTextBox CriarParametro(string descricao, string caminho, params string[] classes)
        {
            FloatNumericNullTextBox parametro = new FloatNumericNullTextBox { VDescriptionText = descricao };
            parametro.Classes.Add("Parametro");
            // Appended after "Parametro" because every half-width selector also requires that base
            // class.
            parametro.Classes.AddRange(classes);
            parametro.Bind(FloatNumericNullTextBox.ValorNumericoProperty, new Binding(caminho) { Mode = BindingMode.TwoWay });
            return parametro;
        }

        /// <summary>
        /// Horizontal pair of half fields, with the 40 bottom margin a full-width field gets from
        /// its own style.
        /// </summary>
        private static StackPanel CriarParametrosMetade(Control esquerda, Control direita)
        {
            StackPanel metade = new StackPanel { Orientation = Orientation.Horizontal };
            metade.Classes.Add("ParametroMetade");
            metade.Children.Add(esquerda);
            metade.Children.Add(direita);
            return metade;
        }

        /// <summary>
        /// Pill button whose command binds by path to the model, such as "EnviarCommand"; callers
        /// can also attach click handlers, which run alongside the command.
        /// </summary>
        private static VButton CriarBotao(string texto, string caminhoComando, IBrush fundoNormal, IBrush textoNormal, IBrush fundoPressionado)
        {
            VButton botao = new VButton
            {
                Height = 72,
                HorizontalAlignment = HorizontalAlignment.Right,
                VCornerRadius = new CornerRadius(100),
                VFontSize = 32,
                VFontWeight = FontWeight.SemiBold,
                VNormalBackground = fundoNormal,
                VNormalForeground = textoNormal,
                VPressedBackground = fundoPressionado,
                VPressedForeground = Brushes.Black,
                VText = texto,
                VTextHorizontalAlignment = HorizontalAlignment.Center,
                VTextVerticalAlignment = VerticalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Bottom,
                Width = 172
            };
            botao.Bind(Button.CommandProperty, new Binding(caminhoComando));
            // Placed in the body row and aligned bottom-right by default; the Voltar button
            // overrides this to the left.
            Grid.SetRow(botao, 1);
            return botao;
        }

        /// <summary>
        /// Rebuilds the F015 from the current section id and PWM on any model change. Because a new
        /// instance replaces the field, a send already holding the old one is unaffected.
        /// </summary>
        public void AtualizarMensagemSaida()
        {
            _mensagemMensagensMotorEnvioF015AtualizarConfigMotorPorIdModulo = new MensagemMensagensMotorEnvioF015AtualizarConfigMotorPorIdModulo();
            MensagemMensagensMotorEnvioF015AtualizarConfigMotorPorIdModulo? mensagemSelecionada = _mensagemMensagensMotorEnvioF015AtualizarConfigMotorPorIdModulo;

            if (mensagemSelecionada != null)
            {
                mensagemSelecionada.TipoCrc = 7;
                mensagemSelecionada.CorpoOtimizado.Motorid = ModeloApresentacao.ModuloControlador.Id;

                mensagemSelecionada.CorpoOtimizado.PWM_Minimo_Inicial = ModeloApresentacao.PWM_Minimo_Inicial;
            }
        }
        #region CarregarArquivo
        /// <summary>Mostra a mensagem F015 que o Enviar mandaria; ao motor vai só a consulta (F013), que diz se ele responde: nada é gravado nele nem guardado.</summary>
        public async Task CarregarMensagemSaidaNaViewbox()
        {
            // All network and serialization work runs on a pool thread; model writes are posted
            // back to the UI thread.
            await Task.Run(() =>
            {
            MensagemMensagensMotorEnvioF015AtualizarConfigMotorPorIdModulo? mensagemSelecionada = _mensagemMensagensMotorEnvioF015AtualizarConfigMotorPorIdModulo;

            SerializacaoEthernet serializacaoEthernet = ContainerIOCCliente.ContainerService.GetService<SerializacaoEthernet>();
            // Resends the stored F013 query, not the F015, only to learn whether the motor
            // answers.
            ResponseComandoMotor? responseComandoMotor = serializacaoEthernet.DesserializarResponsaveis<ResponseComandoMotor>(new ClienteComando().ComandoBytesRetorno(ModeloApresentacao.ConexaoAmigavel.ModeloConexaoAmigavelBase,
                ModeloApresentacao.ConexaoAmigavel, serializacaoEthernet.Serializar(_mensagemMensagensMotorConfigMotorPorIdModulo!)));

            // This single flag decides both the warning text in the preview and whether the stored
            // PWM is restored.
            bool todosCommandosOk = serializacaoEthernet.IsValidMensagemResponse(responseComandoMotor);

            var jsonString = mensagemSelecionada.CorpoHeader.VComponentesBase.Serializar();
            string jsonFormatado = Json.ConverterStringParaJson(jsonString);
            string jsonPtBR = Json.TraduzirChavesJson(jsonFormatado);

            var bytes = Signal.GerarBytes(mensagemSelecionada.CorpoHeader.VComponentesBase);
            // Dashes from BitConverter are removed, so bytes 0x0A, 0xFF become "0AFF".
            string mensagemHexadecimal = BitConverter.ToString(bytes).Replace("-", "");
            string mensagemHexadecimalOtimizada = OtimizadoHexadecimal.GerarOtimizado(bytes);

            // Decodes the bytes just produced, so the preview shows the message as the receiver
            // would read it.
            Mensagem? mensagemDesserializada = new Serializacao().DesserializarMensagem(null, bytes);
            string jsonPtbrOutro = "";

            if (mensagemDesserializada != null)
            {
                string? jsonStringOutro = mensagemDesserializada.VComponentesBase.Serializar();
                string jsonFormatadoOutro = Json.ConverterStringParaJson(jsonStringOutro);
                jsonPtbrOutro = Json.TraduzirChavesJson(jsonFormatadoOutro);

                // With no valid answer, the PWM last stored for this motor id is brought back, but
                // only if the user has not changed section meanwhile.
                if(!todosCommandosOk)
                {
                    MensagemMensagensMotorEnvioF015AtualizarConfigMotorPorIdModulo? mensagemGuardada = ControladorFertilParametros.ComandosMotor.ObterMensagemParametrosEconfiguracaoMotorFertilPorId(mensagemSelecionada.CorpoOtimizado.Motorid, mensagemSelecionada);
                    if (mensagemGuardada is not null)
                    {
                        if (ModeloApresentacao.ModuloControlador.Id == mensagemGuardada.CorpoOtimizado.Motorid)
                        {
                            // Posting this raises PropertyChanged on the UI thread, which rebuilds
                            // the F015 but does not start another preview.
                            Dispatcher.UIThread.Post(() => ModeloApresentacao.PWM_Minimo_Inicial = mensagemGuardada.CorpoOtimizado.PWM_Minimo_Inicial);
                        }
                    }
                }
            }

            Dispatcher.UIThread.Post(() =>
            {
            // A new object is assigned, not edited in place, so bindings such as
            // MensagemSaida.FalhaNaComunicacao see one change notification.
            ModeloApresentacao.MensagemSaida = new ModeloApresentacaoMensagemEnvioF015AtualizarConfigMotorPorIdModulo()
            {
                CorpoMensagem = jsonPtBR,
                PayloadCrc16Bytes = mensagemHexadecimal,
                PayloadCrc16BytesOtimizado = mensagemHexadecimalOtimizada,
                MensagemDesserializada = todosCommandosOk ? jsonPtbrOutro : "⚠ Falha na comunicação! Impossível desserializar.",
                Produto = ModeloApresentacao.Produto,
                Eixo = ModeloApresentacao.Eixo,
                Ganhos = ModeloApresentacao.Ganhos,
                RotacoesPulsos = ModeloApresentacao.RotacoesPulsos,
                PWM_Minimo_Inicial = ModeloApresentacao.PWM_Minimo_Inicial
            };
            });
            });
        }
        #endregion
        /// <summary>
        /// async void because it is a click handler; exceptions after the first await are not
        /// returned to any caller.
        /// </summary>
        public async void OnClickEnviar(object? sender, ClickEventArgs e)
        {
            // Captured before awaiting, so edits made while the popup is open rebuild the field
            // but not this instance.
            MensagemMensagensMotorEnvioF015AtualizarConfigMotorPorIdModulo? mensagemSelecionada = _mensagemMensagensMotorEnvioF015AtualizarConfigMotorPorIdModulo;

            if(mensagemSelecionada is not null)
            {
                // Shows the confirmation text and waits for the popup to complete before sending.
                await SalvarPopUp.ExibirPopUp("SalvarPopUp", 
                $"""
                    {StringsFertil.MensagemValidarAtualizarConfigMotorPorIdModulo}
                    Atualizar valores?
                """);

                SerializacaoEthernet serializacaoEthernet = ContainerIOCCliente.ContainerService.GetService<SerializacaoEthernet>();
                ResponseComandoMotor? responseComandoMotor = serializacaoEthernet.DesserializarResponsaveis<ResponseComandoMotor>(new ClienteComando().ComandoBytesRetorno(ModeloApresentacao.ConexaoAmigavel.ModeloConexaoAmigavelBase,
                    ModeloApresentacao.ConexaoAmigavel, serializacaoEthernet.Serializar(mensagemSelecionada)));

                bool todosCommandosOk = serializacaoEthernet.IsValidMensagemResponse(responseComandoMotor);

                if (todosCommandosOk)
                {
                    // Only a validated send is stored per motor id; this is the stored copy that
                    // later failures restore from.
                    ControladorFertilParametros.ComandosMotor.SalvarMensagemParametrosEconfiguracaoMotorFertilPorId(mensagemSelecionada.CorpoOtimizado.Motorid, mensagemSelecionada);

                    await DialogHost.GetDialogHost(this).CloseAsync();
                }
                else
                {
                    // On failure the stored PWM replaces the edited value, again only if the
                    // section still matches the sent message.
                    await SalvarPopUp.ExibirPopUp("SalvarPopUp", $"Falha ao validar o comando!");
                    MensagemMensagensMotorEnvioF015AtualizarConfigMotorPorIdModulo? mensagemGuardada = ControladorFertilParametros.ComandosMotor.ObterMensagemParametrosEconfiguracaoMotorFertilPorId(mensagemSelecionada.CorpoOtimizado.Motorid, mensagemSelecionada);

                    if (mensagemGuardada is not null)
                    {
                        if (ModeloApresentacao.ModuloControlador.Id == mensagemGuardada.CorpoOtimizado.Motorid)
                        {
                            ModeloApresentacao.PWM_Minimo_Inicial = mensagemGuardada.CorpoOtimizado.PWM_Minimo_Inicial;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns to the positional actuator screen. All six dependencies must be present;
        /// otherwise the click does nothing.
        /// </summary>
        private void OnClickVoltarPosicaoAngular(object? sender, ClickEventArgs e)
        {
            IFabricaTelasControlador? fabricaTelasControlador = ContainerIOCCliente.ContainerService.GetService<IFabricaTelasControlador>();

            if (fabricaTelasControlador is not null
            && ModeloApresentacao.TelaPai is not null
            && ModeloApresentacao.TelaInicializacao is not null
            && ModeloApresentacao.ModuloControlador is not null
            && ModeloApresentacao.ConexaoAmigavel is not null
            && ModeloApresentacao.CentralAssociado is not null)
            {
                UserControl<ModeloControlador, IdentidadeTipoControlador>? apresentacaoVoltarPosicaoAngular = fabricaTelasControlador.ObterTelaMotorPosicionalAtuador(
                    ModeloApresentacao.TelaPai,
                    ModeloApresentacao.TelaInicializacao,
                    ModeloApresentacao.CentralAssociado,
                    ModeloApresentacao.ConexaoAmigavel,
                    ModeloApresentacao.ModuloControlador,
                    ModeloApresentacao.ModuloControlador.Id);

                if(apresentacaoVoltarPosicaoAngular is not null)
                {
                    // Started without awaiting, so the new screen loads into TelaPai while the
                    // last query and preview are still running.
                    CarregarMensagemSaidaNaViewbox();
                    ModeloApresentacao.TelaPai?.CarregarPesquisa(apresentacaoVoltarPosicaoAngular);
                }
            }
        }
    }
}
