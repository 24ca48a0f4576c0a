/*
 * Builds the whole visual tree of the maximum-RPM test screen in code with Avalonia, instead of
 * loading markup. InitializeComponent creates one name scope, adds the shared styles, then builds
 * the central grid before the footer. That order matters because the start button looks up the
 * "PerigoPopUp" dialog host, which only CriarConteudo registers. Nearly every control binds by
 * path to the inherited DataContext (TesteEmAndamento, PossuiResultado, SecaoSelecionada,
 * Progresso, Carregando), so the view holds no state of its own. Style classes such as
 * "semComunicacao" are switched on and off by bindings, and these classes change colors and
 * enabled state.
 */
using System;
using Avalonia;
using Avalonia.Animation;
using Avalonia.Animation.Easings;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Controls.Shapes;
using Avalonia.Data;
using Avalonia.Data.Converters;
using Avalonia.Input;
using Avalonia.Layout;
using Avalonia.Media;
using Avalonia.Media.Immutable;
using Avalonia.Styling;

using Solribex.Apresentacao.Avalonia.Buttons;
using Solribex.Apresentacao.Avalonia.Inputs;
using Solribex.Apresentacao.Avalonia.Layout;
using Solribex.Apresentacao.Avalonia.PopUp.DialogHostComp;
using Solribex.Apresentacao.Avalonia.ProgressBars;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao;

namespace Solribex.Maquina.Controladores.ControladorFertil.Apresentacao
{
    public partial class ApresentacaoTesteRpmMaximo : UserControl
    {
        /// <summary>
        /// Creates the name scope and attaches it to this control only after every element is
        /// registered, then completes it. CriarConteudo runs before CriarRodape so that
        /// nomes.Find("PerigoPopUp") in the footer already has the dialog host to return.
        /// </summary>
        private void InitializeComponent()
        {
            var nomes = new NameScope();

            CriarEstilos();

            var layout = new SolribexLayout { Title = "RPM" };
            Content = layout;
            layout.Content = CriarConteudo(nomes);
            layout.FooterContent = CriarRodape(nomes);

            NameScope.SetNameScope(this, nomes);
            nomes.Complete();
        }

        /// <summary>
        /// Turns a packed 0xAARRGGBB value into an immutable brush. For example, 0xFF43B6DB is
        /// fully opaque, 0x00FFFFFF is fully transparent, and 0xCC000000 is black at 204/255, about
        /// 80% opacity.
        /// </summary>
        private static IBrush Cor(uint argb) => new ImmutableSolidColorBrush(argb);

        /// <summary>
        /// Adds these styles to the control's own Styles collection, so they apply to every
        /// matching descendant built afterwards, including the Border in CriarStatus and the
        /// VProgressBar in CriarConteudo.
        /// </summary>
        private void CriarEstilos()
        {
            // A NaN height means automatic height. Together with vertical stretch and a width of
            // 2, every Separator becomes a thin vertical line that fills the height of its cell.
            Styles.Add(new Style(x => x.OfType<Separator>())
            {
                Setters =
                {
                    new Setter(Layoutable.MarginProperty, new Thickness(0)),
                    new Setter(Layoutable.HeightProperty, double.NaN),
                    new Setter(Layoutable.WidthProperty, 2d),
                    new Setter(Layoutable.HorizontalAlignmentProperty, HorizontalAlignment.Center),
                    new Setter(Layoutable.VerticalAlignmentProperty, VerticalAlignment.Stretch)
                }
            });

            // Sets the default blue outline for all Border descendants. The "semComunicacao" style
            // below replaces it with grey.
            Styles.Add(new Style(x => x.OfType<Border>())
            {
                Setters = { new Setter(Border.BorderBrushProperty, Cor(0xFF43B6DB)) }
            });

            // Applies when a binding adds the "semComunicacao" class. Besides the grey brush, it
            // disables the border, and that disabled state carries down to everything inside it.
            // It is added after the plain Border style, so its brush wins where both match.
            var bordaSemComunicacao = new Style(x => x.OfType<Border>().Class("semComunicacao"))
            {
                Setters =
                {
                    new Setter(Border.BorderBrushProperty, Cor(0xFF93989E)),
                    new Setter(InputElement.IsEnabledProperty, false)
                }
            };
            // A nested style: any Separator inside a border that has the "semComunicacao" class is
            // forced visible.
            bordaSemComunicacao.Children.Add(new Style(x => x.Nesting().Descendant().OfType<Separator>())
            {
                Setters = { new Setter(Visual.IsVisibleProperty, true) }
            });
            Styles.Add(bordaSemComunicacao);

            // The progress bar follows the same color scheme as the borders: blue normally and
            // grey under "semComunicacao".
            Styles.Add(new Style(x => x.OfType<VProgressBar>())
            {
                Setters = { new Setter(TemplatedControl.BorderBrushProperty, Cor(0xFF43B6DB)) }
            });

            Styles.Add(new Style(x => x.OfType<VProgressBar>().Class("semComunicacao"))
            {
                Setters = { new Setter(TemplatedControl.BorderBrushProperty, Cor(0xFF93989E)) }
            });
        }

        /// <summary>
        /// Puts the right-aligned button strip and the left-aligned "back" button into one Panel,
        /// so both overlap the same footer area. Each sits 48 units from the bottom and from its
        /// own side edge.
        /// </summary>
        private Panel CriarRodape(NameScope nomes)
        {
            var rodape = new Panel();

            var botoes = new StackPanel
            {
                HorizontalAlignment = HorizontalAlignment.Right,
                Margin = new Thickness(0, 0, 48, 48),
                Orientation = Orientation.Horizontal,
                Spacing = 25
            };
            rodape.Children.Add(botoes);

            var cancelar = new VButton
            {
                Height = 70,
                HorizontalAlignment = HorizontalAlignment.Right,
                VBorderThickness = new Thickness(2),
                VCornerRadius = new CornerRadius(100),
                VFontSize = 32,
                VFontWeight = FontWeight.SemiBold,
                VNormalBackground = Cor(0x00FFFFFF),
                VNormalBorderBrush = Cor(0xFF9DFDFF),
                VNormalForeground = Cor(0xFF9DFDFF),
                VPressedBackground = Cor(0xFF43B6DB),
                VPressedForeground = Cor(0xFF000000),
                VText = StringsFertil.Cancelar,
                VTextHorizontalAlignment = HorizontalAlignment.Center,
                VTextVerticalAlignment = VerticalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Bottom,
                Width = 174
            };
            cancelar.Bind(Button.CommandProperty, new Binding("CancelarCommand"));
            Grid.SetRow(cancelar, 3);
            // Cancel appears only once a result exists.
            cancelar.Bind(Visual.IsVisibleProperty, new Binding("PossuiResultado"));
            botoes.Children.Add(cancelar);

            var parar = new VButton
            {
                Height = 70,
                HorizontalAlignment = HorizontalAlignment.Right,
                VCornerRadius = new CornerRadius(100),
                VFontSize = 32,
                VFontWeight = FontWeight.SemiBold,
                VNormalBackground = Cor(0xFFE20613),
                VNormalForeground = Cor(0xFFFFFFFF),
                VPressedBackground = Cor(0xFFB30910),
                VPressedForeground = Cor(0xFFFFFFFF),
                VText = StringsFertil.Parar,
                VTextHorizontalAlignment = HorizontalAlignment.Center,
                VTextVerticalAlignment = VerticalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Bottom,
                Width = 172,
                Name = "PararButton"
            };
            parar.Bind(Button.CommandProperty, new Binding("PararCommand"));
            // Stop is visible only while a test runs. Start below binds to the negated value, so
            // exactly one of the two is shown at any time.
            parar.Bind(Visual.IsVisibleProperty, new Binding("TesteEmAndamento"));
            nomes.Register("PararButton", parar);
            botoes.Children.Add(parar);

            var iniciar = new VButton
            {
                Height = 70,
                HorizontalAlignment = HorizontalAlignment.Right,
                VCornerRadius = new CornerRadius(100),
                VFontSize = 32,
                VFontWeight = FontWeight.SemiBold,
                VNormalBackground = Cor(0xFF5DE4FF),
                VNormalForeground = Cor(0xFF000000),
                VPressedBackground = Cor(0xFF43B6DB),
                VPressedForeground = Cor(0xFF000000),
                VText = StringsFertil.Iniciar,
                VTextHorizontalAlignment = HorizontalAlignment.Center,
                VTextVerticalAlignment = VerticalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Bottom,
                Width = 174,
                Name = "IniciarButton"
            };
            // Start does not call the view model. Its command comes from the PerigoPopUp dialog
            // host, set as the binding Source, so pressing it opens the warning dialog first. If
            // the dialog host were not yet registered, Find would have nothing to supply.
            iniciar.Bind(Button.CommandProperty, new Binding("OpenDialogCommand") { Source = nomes.Find("PerigoPopUp") });
            iniciar.Bind(Visual.IsVisibleProperty, new Binding("!TesteEmAndamento"));
            nomes.Register("IniciarButton", iniciar);
            botoes.Children.Add(iniciar);

            var salvar = new VButton
            {
                Height = 70,
                HorizontalAlignment = HorizontalAlignment.Right,
                VBorderThickness = new Thickness(2),
                VCornerRadius = new CornerRadius(100),
                VFontSize = 32,
                VFontWeight = FontWeight.SemiBold,
                VNormalBackground = Cor(0xFF5DE4FF),
                VNormalForeground = Cor(0xFF000000),
                VPadding = new Thickness(5),
                VPressedBackground = Cor(0xFF43B6DB),
                VPressedForeground = Cor(0xFF000000),
                VText = StringsFertil.Salvar,
                VTextHorizontalAlignment = HorizontalAlignment.Center,
                VTextVerticalAlignment = VerticalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Bottom,
                Width = 172,
                Name = "ButtonSave"
            };
            salvar.Bind(Button.CommandProperty, new Binding("SalvarCommand"));
            // Save stays on screen but is disabled until PossuiResultado is true.
            salvar.Bind(InputElement.IsEnabledProperty, new Binding("PossuiResultado"));
            nomes.Register("ButtonSave", salvar);
            botoes.Children.Add(salvar);

            var voltar = new VButton
            {
                Height = 70,
                HorizontalAlignment = HorizontalAlignment.Left,
                Margin = new Thickness(48, 0, 0, 48),
                VBorderThickness = new Thickness(2),
                VCornerRadius = new CornerRadius(100),
                VFontSize = 32,
                VFontWeight = FontWeight.SemiBold,
                VNormalBackground = Cor(0x00FFFFFF),
                VNormalBorderBrush = Cor(0xFF9DFDFF),
                VNormalForeground = Cor(0xFF9DFDFF),
                VPressedBackground = Cor(0xFF43B6DB),
                VPressedForeground = Cor(0xFF000000),
                VText = StringsFertil.Voltar,
                VTextHorizontalAlignment = HorizontalAlignment.Center,
                VTextVerticalAlignment = VerticalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Bottom,
                Width = 172
            };
            voltar.Bind(Button.CommandProperty, new Binding("VoltarCommand"));
            Grid.SetRow(voltar, 3);
            // Back is disabled while a test is running, so the user cannot leave mid-test.
            voltar.Bind(InputElement.IsEnabledProperty, new Binding("!TesteEmAndamento") { Mode = BindingMode.TwoWay });
            rodape.Children.Add(voltar);

            return rodape;
        }

        /// <summary>
        /// Lays out the centre as a 3×5 grid. The columns are settings, a 112-unit gap and status.
        /// The rows are the two panels, a 54-unit gap, the progress bar, a 24-unit gap and the
        /// status text. The warning dialog host spans every cell.
        /// </summary>
        private Grid CriarConteudo(NameScope nomes)
        {
            var grade = new Grid
            {
                ColumnDefinitions = new ColumnDefinitions("Auto,112,Auto"),
                HorizontalAlignment = HorizontalAlignment.Center,
                RowDefinitions = new RowDefinitions("Auto,54,Auto,24,Auto"),
                VerticalAlignment = VerticalAlignment.Center
            };

            grade.Children.Add(CriarConfiguracoes());
            grade.Children.Add(CriarStatus());

            var progressBar = new VProgressBar
            {
                Background = Cor(0x00FFFFFF),
                BorderThickness = new Thickness(1),
                CornerRadius = new CornerRadius(100),
                Foreground = Cor(0xFF5DE4FF),
                Height = 32,
                HorizontalAlignment = HorizontalAlignment.Stretch,
                Maximum = 100,
                Minimum = 0,
                VerticalAlignment = VerticalAlignment.Center,
                Name = "ProgressBar"
            };
            // Greys the bar when the selected section has lost communication. The fallback is used
            // when SecaoSelecionada is null, so the class stays off.
            progressBar.BindClass("semComunicacao", new Binding("SecaoSelecionada.SemComunicacao") { FallbackValue = "false" }, null);
            Grid.SetColumnSpan(progressBar, 3);
            Grid.SetRow(progressBar, 2);
            // Progresso is shown on a fixed 0 to 100 scale. With the fallback, an unresolved path
            // shows an empty bar.
            progressBar.Bind(RangeBase.ValueProperty, new Binding("Progresso") { FallbackValue = "0" });
            nomes.Register("ProgressBar", progressBar);
            grade.Children.Add(progressBar);

            var situacao = new TextBlock
            {
                FontSize = 32,
                FontWeight = FontWeight.Medium,
                Foreground = Cor(0xFFFFFFFF),
                HorizontalAlignment = HorizontalAlignment.Left
            };
            // The text comes only from the three class styles below. The naoIniciado and
            // emAndamento classes are mutually exclusive, but concluido can be set together with
            // naoIniciado.
            situacao.BindClass("concluido", new Binding("SecaoSelecionada.TesteConcluido"), null);
            situacao.BindClass("emAndamento", new Binding("TesteEmAndamento"), null);
            situacao.BindClass("naoIniciado", new Binding("!TesteEmAndamento"), null);
            Grid.SetColumnSpan(situacao, 3);
            Grid.SetRow(situacao, 4);
            situacao.Styles.Add(new Style(x => x.OfType<TextBlock>().Class("naoIniciado"))
            {
                Setters = { new Setter(TextBlock.TextProperty, StringsFertil.NaoIniciado) }
            });
            situacao.Styles.Add(new Style(x => x.OfType<TextBlock>().Class("emAndamento"))
            {
                Setters = { new Setter(TextBlock.TextProperty, StringsFertil.TesteEmAndamento) }
            });
            // Added last, so it wins over naoIniciado. For example, when TesteConcluido is true
            // and TesteEmAndamento is false, both classes are set and the text reads
            // TesteFinalizado.
            situacao.Styles.Add(new Style(x => x.OfType<TextBlock>().Class("concluido"))
            {
                Setters = { new Setter(TextBlock.TextProperty, StringsFertil.TesteFinalizado) }
            });
            grade.Children.Add(situacao);

            var perigoPopUp = new DialogHost { Background = Cor(0x00FFFFFF) };
            // Looks up the "PopUpPerigo" resource once, while the tree is built, and stores it as
            // the dialog template. A later change to that resource does not reach this dialog.
            perigoPopUp.SetValue(DialogHost.DialogContentTemplateProperty, this.FindResource("PopUpPerigo"));
            Grid.SetColumnSpan(perigoPopUp, 3);
            Grid.SetRowSpan(perigoPopUp, 5);
            // A ZIndex of 1 draws the dialog host above the panels and the progress bar that share
            // its cells.
            perigoPopUp.ZIndex = 1;
            perigoPopUp.Name = "PerigoPopUp";
            nomes.Register("PerigoPopUp", perigoPopUp);
            grade.Children.Add(perigoPopUp);

            return grade;
        }

        /// <summary>
        /// Builds column 0, the product and section pickers. The section list is bound to
        /// ProdutoSelecionado.Secoes, so choosing another product replaces the sections on offer.
        /// </summary>
        private StackPanel CriarConfiguracoes()
        {
            var configuracoes = new StackPanel();
            Grid.SetColumn(configuracoes, 0);
            Grid.SetRow(configuracoes, 0);

            configuracoes.Children.Add(new TextBlock
            {
                FontSize = 32,
                FontWeight = FontWeight.Medium,
                Foreground = Cor(0xFF5DE4FF),
                HorizontalAlignment = HorizontalAlignment.Center,
                Margin = new Thickness(0, 0, 0, 40),
                Text = StringsFertil.ConfiguracoesDoTeste
            });

            configuracoes.Children.Add(new TextBlock
            {
                FontSize = 32,
                FontWeight = FontWeight.Medium,
                Foreground = Cor(0xFFFFFFFF),
                HorizontalAlignment = HorizontalAlignment.Left,
                Margin = new Thickness(0, 0, 0, 16),
                Text = StringsFertil.ProdutoDoisPontos
            });

            var produtos = new VComboBox
            {
                BorderBrush = Cor(0xFF43B6DB),
                BorderThickness = new Thickness(4),
                CornerRadius = new CornerRadius(14),
                DisplayMemberBinding = new Binding("Nome"),
                FontSize = 32,
                HorizontalAlignment = HorizontalAlignment.Left,
                Margin = new Thickness(0, 0, 0, 32),
                OpenedBorderThickness = new Thickness(4),
                VBorderThicknessNormal = 4,
                VContentFontSize = 32,
                VHeight = 67,
                VIsDescriptionVisible = false,
                VWidth = 382
            };
            // The view model decides through PodeSelecionarProduto when the product may be
            // changed.
            produtos.Bind(InputElement.IsEnabledProperty, new Binding("PodeSelecionarProduto"));
            produtos.Bind(ItemsControl.ItemsSourceProperty, new Binding("Produtos"));
            // TwoWay writes the user's choice back to ProdutoSelecionado, and that choice drives
            // the section list below.
            produtos.Bind(SelectingItemsControl.SelectedItemProperty, new Binding("ProdutoSelecionado") { Mode = BindingMode.TwoWay });
            configuracoes.Children.Add(produtos);

            configuracoes.Children.Add(new TextBlock
            {
                FontSize = 32,
                FontWeight = FontWeight.Medium,
                Foreground = Cor(0xFFFFFFFF),
                HorizontalAlignment = HorizontalAlignment.Left,
                Margin = new Thickness(0, 0, 0, 16),
                Text = StringsFertil.SecaoDoisPontos
            });

            var secoes = new VComboBox
            {
                BorderBrush = Cor(0xFF43B6DB),
                BorderThickness = new Thickness(4),
                CornerRadius = new CornerRadius(14),
                DisplayMemberBinding = new Binding("Nome"),
                FontSize = 32,
                HorizontalAlignment = HorizontalAlignment.Left,
                OpenedBorderThickness = new Thickness(4),
                VContentFontSize = 32,
                VHeight = 67,
                VIsDescriptionVisible = false,
                VWidth = 382
            };
            secoes.Bind(InputElement.IsEnabledProperty, new Binding("PodeSelecionarSecao"));
            secoes.Bind(ItemsControl.ItemsSourceProperty, new Binding("ProdutoSelecionado.Secoes"));
            // TwoWay pushes the chosen section to SecaoSelecionada. Most of the status, progress
            // and communication bindings read from that object.
            secoes.Bind(SelectingItemsControl.SelectedItemProperty, new Binding("SecaoSelecionada") { Mode = BindingMode.TwoWay });
            configuracoes.Children.Add(secoes);

            return configuracoes;
        }

        /// <summary>
        /// Builds column 2, a bordered box with a 7-column grid. The 24-unit gaps alternate with
        /// auto columns: 1 holds the current RPM, 3 the divider and 5 the maximum. The spinner and
        /// the blocking layer span all 7 columns and 3 rows.
        /// </summary>
        private StackPanel CriarStatus()
        {
            var status = new StackPanel();
            Grid.SetColumn(status, 2);
            Grid.SetRow(status, 0);

            status.Children.Add(new TextBlock
            {
                FontSize = 32,
                FontWeight = FontWeight.Medium,
                Foreground = Cor(0xFF5DE4FF),
                HorizontalAlignment = HorizontalAlignment.Left,
                Margin = new Thickness(0, 0, 0, 50),
                Text = StringsFertil.StatusDoTeste
            });

            var borda = new Border { BorderThickness = new Thickness(3) };
            // Binding the class here lets the "semComunicacao" styles from CriarEstilos grey out
            // and disable the whole box.
            borda.BindClass("semComunicacao", new Binding("SecaoSelecionada.SemComunicacao"), null);
            borda.CornerRadius = new CornerRadius(16);
            borda.Height = 267;
            status.Children.Add(borda);

            var rpm = new Grid
            {
                ColumnDefinitions = new ColumnDefinitions("24,Auto,24,Auto,24,Auto,24"),
                HorizontalAlignment = HorizontalAlignment.Center,
                RowDefinitions = new RowDefinitions("Auto,24,Auto"),
                VerticalAlignment = VerticalAlignment.Center
            };
            borda.Child = rpm;

            var rotuloAtual = new TextBlock
            {
                FontSize = 48,
                FontWeight = FontWeight.SemiBold,
                Foreground = Cor(0xFFFFFFFF),
                Text = StringsFertil.RPMAtualMaiusculo,
                TextAlignment = TextAlignment.Center
            };
            Grid.SetColumn(rotuloAtual, 1);
            Grid.SetRow(rotuloAtual, 0);
            rpm.Children.Add(rotuloAtual);

            var valorAtual = new TextBlock
            {
                FontSize = 88,
                FontWeight = FontWeight.ExtraBold,
                Foreground = Cor(0xFF76FD9E),
                HorizontalAlignment = HorizontalAlignment.Center
            };
            Grid.SetColumn(valorAtual, 1);
            Grid.SetRow(valorAtual, 2);
            // "F0" rounds to a whole number, so 1234.6 shows as "1235". When no section is
            // selected, "000" is shown.
            valorAtual.Bind(TextBlock.TextProperty, new Binding("SecaoSelecionada.RpmAtual") { StringFormat = "{0:F0}", FallbackValue = "000" });
            rpm.Children.Add(valorAtual);

            var divisao = CriarBordaDivisoria();
            Grid.SetColumn(divisao, 3);
            Grid.SetRowSpan(divisao, 3);
            rpm.Children.Add(divisao);

            var rotuloMaximo = new TextBlock
            {
                FontSize = 48,
                FontWeight = FontWeight.SemiBold,
                Foreground = Cor(0xFFFFFFFF),
                Text = StringsFertil.RPMMax
            };
            Grid.SetColumn(rotuloMaximo, 5);
            Grid.SetRow(rotuloMaximo, 0);
            rpm.Children.Add(rotuloMaximo);

            var valorMaximo = new TextBlock
            {
                FontSize = 88,
                FontWeight = FontWeight.ExtraBold,
                Foreground = Cor(0xFF5DE4FF),
                HorizontalAlignment = HorizontalAlignment.Center
            };
            Grid.SetColumn(valorMaximo, 5);
            Grid.SetRow(valorMaximo, 2);
            // Same formatting as the current value. For example, 987.4 shows as "987".
            valorMaximo.Bind(TextBlock.TextProperty, new Binding("SecaoSelecionada.RpmMaximo") { StringFormat = "{0:F0}", FallbackValue = "000" });
            rpm.Children.Add(valorMaximo);

            // The rotate origin of (0.5, 0.5) relative puts the pivot at the centre of the 60×60
            // box, so the rotation keeps it in place. Its ZIndex of 1 keeps it drawn above the
            // blocking layer added later.
            var carregando = new Grid
            {
                Height = 60,
                HorizontalAlignment = HorizontalAlignment.Center,
                RenderTransformOrigin = new RelativePoint(0.5, 0.5, RelativeUnit.Relative),
                VerticalAlignment = VerticalAlignment.Center,
                Width = 60,
                ZIndex = 1,
                RenderTransform = new RotateTransform { Angle = 0 }
            };
            Grid.SetColumnSpan(carregando, 7);
            Grid.SetRowSpan(carregando, 3);
            // The spinner shows only while Carregando is true.
            carregando.Bind(Visual.IsVisibleProperty, new Binding("Carregando"));

            // The animation defines one full turn, from 0 to 360 degrees, every 800 ms at constant
            // speed, repeated without end.
            var giro = new Style(x => x.OfType<Grid>());
            giro.Animations.Add(new Animation
            {
                Duration = TimeSpan.FromMilliseconds(800),
                Easing = new LinearEasing(),
                IterationCount = IterationCount.Infinite,
                Children =
                {
                    new KeyFrame
                    {
                        Cue = new Cue(0d),
                        Setters = { new Setter(RotateTransform.AngleProperty, 0d) }
                    },
                    new KeyFrame
                    {
                        Cue = new Cue(1d),
                        Setters = { new Setter(RotateTransform.AngleProperty, 360d) }
                    }
                }
            });
            carregando.Styles.Add(giro);

            // A faint full ring (alpha 0x22, about 13%) acts as the track behind the moving arc.
            carregando.Children.Add(new Ellipse
            {
                Fill = Cor(0x00FFFFFF),
                Stroke = Cor(0x22FFFFFF),
                StrokeThickness = 7
            });

            // A 270-degree arc leaves a 90-degree gap, and that gap makes the rotation visible.
            carregando.Children.Add(new Arc
            {
                Fill = Cor(0x00FFFFFF),
                StartAngle = 0,
                Stroke = Cor(0xFF5DE4FF),
                StrokeLineCap = PenLineCap.Round,
                StrokeThickness = 7,
                SweepAngle = 270
            });
            rpm.Children.Add(carregando);

            // A semi-transparent black layer over the RPM values. It dims them and, when visible,
            // covers the values below it.
            var bloqueio = new Border { Background = Cor(0xCC000000) };
            Grid.SetColumnSpan(bloqueio, 7);
            Grid.SetRowSpan(bloqueio, 3);
            // Shown if either input is true. For example, SemComunicacao false and Carregando true
            // still shows it. The "False" fallbacks keep a missing section from showing it by
            // itself.
            bloqueio.Bind(Visual.IsVisibleProperty, new MultiBinding
            {
                Converter = BoolConverters.Or,
                Bindings =
                {
                    new Binding("SecaoSelecionada.SemComunicacao") { FallbackValue = "False" },
                    new Binding("Carregando") { FallbackValue = "False" }
                }
            });
            rpm.Children.Add(bloqueio);

            return status;
        }
    }
}
