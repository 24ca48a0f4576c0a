/*
 * Builds the whole volume-test screen in code: product and section pickers, a card with RPM,
 * desired weight and estimated time, a progress bar with a status line, footer buttons, and
 * several dialog hosts. The weight-entry dialog content and the separator template are loaded from
 * .axaml files instead. InitializeComponent registers deferred dialog templates as resources, adds
 * styles, creates the dialog hosts, then builds the footer and content that bind to those hosts by
 * name, and finally attaches the name scope. Most visuals bind to DataContext properties such as
 * EmAndamento, SemCalibrar and Progresso, so the running, finished and uncalibrated states switch
 * buttons, text and styling. The event handlers cast the DataContext to
 * ModeloApresentacaoTesteVolume to start or stop the test, and find dialog hosts by their
 * registered names.
 */
using System;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Documents;
using Avalonia.Controls.Primitives;
using Avalonia.Controls.Templates;
using Avalonia.Data;
using Avalonia.Data.Converters;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Layout;
using Avalonia.Markup.Xaml;
using Avalonia.Media;
using Avalonia.Media.Immutable;
using Avalonia.Styling;
using Solribex.Apresentacao.Avalonia.Buttons;
using Solribex.Apresentacao.Avalonia.Inputs;
using Solribex.Apresentacao.Avalonia.Layout;
using Solribex.Apresentacao.Avalonia.PopUp.DialogHostComp;
using Solribex.Apresentacao.Avalonia.ProgressBars;
using Solribex.Maquina.Controladores.ControladorFertil.Apresentacao.Converters;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao;

namespace Solribex.Maquina.Controladores.ControladorFertil.Apresentacao
{
    public partial class ApresentacaoTesteVolume : UserControl
    {
        /// <summary>
        /// Builds the tree in a fixed order. The deferred resources are added before CriarPopups,
        /// because its BuscarRecurso call is what runs their factories. CriarPopups runs before
        /// CriarRodape, because PorNome looks up PerigoPopUp and IniciarTestePopup in the scope
        /// when each binding is created. Resolving PopupAlterarPesoDesejado replaces and then
        /// clears Content, so Content is set to the Viewbox only after that. The layout is inserted
        /// at index 0 so it sits beneath the dialog hosts. The scope is attached and completed
        /// last, so FindControl can see every registered name.
        /// </summary>
        private void InitializeComponent()
        {
            var escopo = new NameScope();

            var recursos = (ResourceDictionary)Resources;
            recursos.AddDeferred("Warning", ModeloWarning);
            recursos.AddDeferred("IconePesoDesejado", ModeloIconePesoDesejado);
            recursos.AddDeferred("PopUpPerigo", ModeloPopUpPerigo);
            recursos.AddDeferred("PopUpFinalizado", ModeloPopUpFinalizado);
            recursos.AddDeferred("PopUpSalvarTeste", ModeloPopUpSalvarTeste);
            recursos.AddDeferred("PopupAlterarPesoDesejado", ModeloPopupAlterarPesoDesejado);

            CriarEstilos();

            var grade = new Grid();
            CriarPopups(grade, escopo);

            var layout = new SolribexLayout
            {
                Title = StringsFertil.TesteDeVolume,
                FooterContent = CriarRodape(escopo),
                Content = CriarConteudo(escopo)
            };
            grade.Children.Insert(0, layout);

            Content = new Viewbox { Child = grade };

            NameScope.SetNameScope(this, escopo);
            escopo.Complete();
        }

        /// <summary>
        /// These styles apply to every matching descendant of this control, dialogs included. The
        /// semCalibrar rules are added after the plain Border and VProgressBar rules, so the later
        /// gray brush replaces the blue one whenever the class is set.
        /// </summary>
        private void CriarEstilos()
        {
            // Turns each Separator into a 2-pixel-wide vertical line. The NaN height means auto,
            // so the line stretches to the full height, and CriarTemplateSeparador supplies its
            // drawing.
            Styles.Add(new Style(x => x.OfType<Separator>())
            {
                Setters =
                {
                    new Setter(Layoutable.MarginProperty, new Thickness(0)),
                    new Setter(Layoutable.HeightProperty, double.NaN),
                    new Setter(Layoutable.WidthProperty, 2d),
                    new Setter(Layoutable.HorizontalAlignmentProperty, HorizontalAlignment.Center),
                    new Setter(Layoutable.VerticalAlignmentProperty, VerticalAlignment.Stretch),
                    new Setter(TemplatedControl.TemplateProperty,
                        new FuncControlTemplate((controle, escopoTemplate) => CriarTemplateSeparador(escopoTemplate)))
                }
            });

            Styles.Add(new Style(x => x.OfType<Border>())
            {
                Setters = { new Setter(Border.BorderBrushProperty, Cor(0xFF43B6DB)) }
            });

            // Applies while the model reports SemCalibrar. It sets a gray border and IsEnabled
            // false, and disabling the card also disables everything inside it.
            Styles.Add(new Style(x => x.OfType<Border>().Class("semCalibrar"))
            {
                Setters =
                {
                    new Setter(Border.BorderBrushProperty, Cor(0xFF93989E)),
                    new Setter(InputElement.IsEnabledProperty, false)
                },
                Children =
                {
                    new Style(x => x.Nesting().Descendant().OfType<Separator>())
                    {
                        Setters = { new Setter(Visual.IsVisibleProperty, true) }
                    }
                }
            });

            Styles.Add(new Style(x => x.OfType<VProgressBar>())
            {
                Setters = { new Setter(TemplatedControl.BorderBrushProperty, Cor(0xFF43B6DB)) }
            });

            Styles.Add(new Style(x => x.OfType<VProgressBar>().Class("semCalibrar"))
            {
                Setters = { new Setter(TemplatedControl.BorderBrushProperty, Cor(0xFF93989E)) }
            });
        }

        /// <summary>
        /// Parar and Iniciar share the same bottom-right slot, and their visibility is bound to
        /// EmAndamento and its negation, so only one of them shows at a time. Voltar sits
        /// bottom-left.
        /// </summary>
        private Panel CriarRodape(NameScope escopo)
        {
            var pararButton = new VButton
            {
                Height = 70,
                HorizontalAlignment = HorizontalAlignment.Right,
                Margin = new Thickness(0, 0, 48, 48),
                VCornerRadius = new CornerRadius(100),
                VFontSize = 32,
                VFontWeight = FontWeight.SemiBold,
                VNormalBackground = Cor(0xFFE20613),
                VNormalForeground = Cor(CorBranco),
                VPressedBackground = Cor(0xFF43B6DB),
                VPressedForeground = Cor(CorPreto),
                VText = StringsFertil.Parar,
                VTextHorizontalAlignment = HorizontalAlignment.Center,
                VTextVerticalAlignment = VerticalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Bottom,
                Width = 172,
                Name = "PararButton"
            };
            // Stopping goes straight to the model through PararTeste_Click, with no dialog in
            // between.
            pararButton.Click += PararTeste_Click;
            Grid.SetRow(pararButton, 3);
            pararButton.Bind(Visual.IsVisibleProperty, new Binding("EmAndamento"));
            // Registered so the button can be found by name through the scope that
            // InitializeComponent attaches to this control.
            escopo.Register("PararButton", pararButton);

            var iniciarButton = new VButton
            {
                Height = 70,
                HorizontalAlignment = HorizontalAlignment.Right,
                Margin = new Thickness(0, 0, 48, 48),
                VCornerRadius = new CornerRadius(100),
                VFontSize = 32,
                VFontWeight = FontWeight.SemiBold,
                VNormalBackground = Cor(0xFF5DE4FF),
                VNormalForeground = Cor(CorPreto),
                VPressedBackground = Cor(0xFF43B6DB),
                VPressedForeground = Cor(CorPreto),
                VText = StringsFertil.Iniciar,
                VTextHorizontalAlignment = HorizontalAlignment.Center,
                VTextVerticalAlignment = VerticalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Bottom,
                Width = 172,
                Name = "IniciarButton"
            };
            Grid.SetRow(iniciarButton, 3);
            // Pressing Iniciar does not start the test directly: it runs the OpenDialogCommand of
            // the PerigoPopUp host, which opens that dialog first.
            iniciarButton.Bind(Button.CommandProperty,
                PorNome("PerigoPopUp", DialogHost.OpenDialogCommandProperty.Name, escopo));
            // The leading ! in the binding path negates the bound boolean.
            iniciarButton.Bind(Visual.IsVisibleProperty, new Binding("!EmAndamento"));
            escopo.Register("IniciarButton", iniciarButton);

            // Reads IsOpen directly from the IniciarTestePopup host and inverts it, so the source
            // of this binding is that control, not the DataContext.
            var popupFechado = PorNome("IniciarTestePopup", DialogHost.IsOpenProperty.Name, escopo);
            popupFechado.Converter = BoolConverters.Not;
            // The button is enabled only when Ocupado is false and IniciarTestePopup is closed.
            // For example, with Ocupado false and that dialog open, Not(false)=true And
            // Not(true)=false, so the button is disabled.
            var habilitado = new MultiBinding { Converter = BoolConverters.And };
            habilitado.Bindings.Add(new Binding("Ocupado") { Converter = BoolConverters.Not });
            habilitado.Bindings.Add(popupFechado);
            iniciarButton.Bind(InputElement.IsEnabledProperty, habilitado);

            var voltarButton = new VButton
            {
                FontFamily = new FontFamily("Roboto"),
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
                VPressedForeground = Cor(CorPreto),
                VText = StringsFertil.Voltar,
                VTextHorizontalAlignment = HorizontalAlignment.Center,
                VTextVerticalAlignment = VerticalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Bottom,
                Width = 172
            };
            Grid.SetRow(voltarButton, 3);
            // Voltar stays disabled for the whole run, like the combo boxes, so the screen cannot
            // be left and the settings cannot change mid-test.
            voltarButton.Bind(Button.CommandProperty, new Binding("VoltarCommand"));
            voltarButton.Bind(InputElement.IsEnabledProperty, new Binding("!EmAndamento"));

            return new Panel { Children = { pararButton, iniciarButton, voltarButton } };
        }

        /// <summary>
        /// The settings column takes only the width its content needs, and the card area fills the
        /// rest. The progress area is placed beneath them, spanning both columns.
        /// </summary>
        private Grid CriarConteudo(NameScope escopo)
        {
            var conteudo = new Grid
            {
                Margin = new Thickness(60, 45, 60, 30),
                RowDefinitions = new RowDefinitions("Auto,Auto"),
                ColumnSpacing = 50,
                HorizontalAlignment = HorizontalAlignment.Stretch,
                ColumnDefinitions = new ColumnDefinitions("Auto,*")
            };
            conteudo.Children.Add(CriarConfiguracoes());
            conteudo.Children.Add(CriarCartao());
            conteudo.Children.Add(CriarProgresso(escopo));
            return conteudo;
        }

        private static StackPanel CriarConfiguracoes()
        {
            var titulo = new TextBlock
            {
                Text = "Configurações",
                FontSize = 32,
                Foreground = Cor(0xFF5DE4FF),
                FontWeight = FontWeight.SemiBold
            };

            return new StackPanel
            {
                Children =
                {
                    titulo,
                    CriarRotulo(StringsFertil.Produto, new Thickness(0, 30, 0, 15)),
                    CriarComboBox("Produtos", "IndiceProdutoSelecionado", "ProdutoSelecionado"),
                    CriarRotulo(StringsFertil.Secao, new Thickness(0, 24, 0, 15)),
                    CriarComboBox("Secoes", "IndiceSecaoSelecionada", "SecaoSelecionada")
                }
            };
        }

        /// <summary>
        /// Adds a literal colon inline after the text, so a label reads like "Produto:".
        /// </summary>
        private static TextBlock CriarRotulo(string texto, Thickness margem)
        {
            return new TextBlock
            {
                FontSize = 30,
                FontWeight = FontWeight.Bold,
                Margin = margem,
                Foreground = Cor(CorBranco),
                Inlines = new InlineCollection { new Run(texto), ":" }
            };
        }

        /// <summary>
        /// Takes binding paths, not values. The item list, the selected index and the selected item
        /// are all bound to the DataContext, and the box is disabled while a test runs.
        /// </summary>
        private static VComboBox CriarComboBox(string itens, string indice, string selecionado)
        {
            var combo = new VComboBox
            {
                CornerRadius = new CornerRadius(14),
                FontSize = 32,
                HorizontalAlignment = HorizontalAlignment.Left,
                VContentFontSize = 32,
                VHeight = 67,
                VIsDescriptionVisible = false,
                VWidth = 244
            };
            combo.Bind(InputElement.IsEnabledProperty, new Binding("!EmAndamento"));
            combo.Bind(ItemsControl.ItemsSourceProperty, new Binding(itens));
            combo.Bind(SelectingItemsControl.SelectedIndexProperty, new Binding(indice));
            combo.Bind(SelectingItemsControl.SelectedItemProperty, new Binding(selecionado));
            return combo;
        }

        /// <summary>
        /// Builds the card in column 1 of the content grid, with RPM, desired-weight and time
        /// columns sized 1:1.2:1.2. For example, 340 px of width splits into 100, 120 and 120.
        /// </summary>
        private Grid CriarCartao()
        {
            var colunas = new Grid { ColumnDefinitions = new ColumnDefinitions("*,1.2*,1.2*") };
            colunas.Children.Add(CriarColunaRpm());
            // Both separators sit in the middle column, one against each edge, which draws the two
            // dividers around the desired-weight column.
            colunas.Children.Add(CriarSeparador(HorizontalAlignment.Left));
            colunas.Children.Add(CriarSeparador(HorizontalAlignment.Right));
            colunas.Children.Add(CriarColunaPesoDesejado());
            colunas.Children.Add(CriarColunaTempo());

            // Added last so it paints over all three columns. An alpha of 0xCC is about 80% opaque
            // black, which dims the values while SemCalibrar is true.
            var bloqueio = new Border { Background = Cor(0xCC000000) };
            bloqueio.Bind(Visual.IsVisibleProperty, new Binding("SemCalibrar"));
            Grid.SetColumnSpan(bloqueio, 3);
            colunas.Children.Add(bloqueio);

            var cartao = new Border
            {
                CornerRadius = new CornerRadius(16),
                Padding = new Thickness(0, 20, 0, 20),
                Background = Cor(0xFF040404),
                BorderThickness = new Thickness(3),
                Child = colunas
            };
            // Tapping the card opens the desired-weight dialog through Card_Tapped. The class
            // binding applies the semCalibrar style, which greys the border and disables the card.
            cartao.Tapped += Card_Tapped;
            cartao.BindClass("semCalibrar", new Binding("SemCalibrar"), null);

            var acoes = new StackPanel
            {
                Margin = new Thickness(0, 30, 0, 0),
                Spacing = 30,
                Orientation = Orientation.Horizontal,
                HorizontalAlignment = HorizontalAlignment.Right
            };
            Grid.SetRow(acoes, 1);

            var area = new Grid { RowDefinitions = new RowDefinitions("*,Auto") };
            Grid.SetColumn(area, 1);
            area.Children.Add(cartao);
            area.Children.Add(acoes);
            return area;
        }

        /// <summary>
        /// Column 0 stacks current RPM, calibration RPM and the current calibration weight, each
        /// under its caption.
        /// </summary>
        private static StackPanel CriarColunaRpm()
        {
            var rpmAtualLegenda = CriarLegenda(StringsFertil.RPMATual);
            rpmAtualLegenda.VerticalAlignment = VerticalAlignment.Center;

            // The 000 format pads to at least three digits, so 75 shows as 075 and 1200 as 1200.
            // OneWay, since the view never writes these values back.
            var rpmAtual = CriarValor(new Binding("RpmAtual") { StringFormat = "{0:000}", Mode = BindingMode.OneWay });
            Grid.SetRow(rpmAtual, 1);
            rpmAtual.HorizontalAlignment = HorizontalAlignment.Center;
            rpmAtual.VerticalAlignment = VerticalAlignment.Center;

            var rpmCalibracaoLegenda = CriarLegenda(StringsFertil.RPMCalibracao);
            rpmCalibracaoLegenda.Margin = new Thickness(0, 10, 0, 0);
            rpmCalibracaoLegenda.HorizontalAlignment = HorizontalAlignment.Center;
            rpmCalibracaoLegenda.VerticalAlignment = VerticalAlignment.Center;

            var rpmCalibracao = CriarValor(new Binding("RpmCalibracao") { StringFormat = "{0:000}", Mode = BindingMode.OneWay });
            rpmCalibracao.Height = 55;
            rpmCalibracao.HorizontalAlignment = HorizontalAlignment.Center;
            rpmCalibracao.VerticalAlignment = VerticalAlignment.Center;

            var pesoLegenda = CriarLegenda(StringsFertil.PesoCalibracaoAtual);
            pesoLegenda.Margin = new Thickness(0, 10, 0, 0);

            // Goes through BindingPeso, so it shows the converted weight, or "0" when the binding
            // cannot resolve.
            var peso = CriarValor(BindingPeso("PesoCalibracaoAtual"));
            peso.ClipToBounds = false;

            var coluna = new StackPanel
            {
                VerticalAlignment = VerticalAlignment.Center,
                Children = { rpmAtualLegenda, rpmAtual, rpmCalibracaoLegenda, rpmCalibracao, pesoLegenda, peso }
            };
            Grid.SetColumn(coluna, 0);
            return coluna;
        }

        /// <summary>
        /// The caption has a fixed height of 88, the same as the time caption, so the two value
        /// boxes start at the same vertical position whatever the caption text.
        /// </summary>
        private static StackPanel CriarColunaPesoDesejado()
        {
            var legenda = new TextBlock
            {
                FontSize = 36,
                Height = 88,
                FontWeight = FontWeight.Bold,
                Foreground = Cor(CorBranco),
                Margin = new Thickness(5, 0, 5, 0),
                TextWrapping = TextWrapping.Wrap,
                TextAlignment = TextAlignment.Center,
                Inlines = new InlineCollection { new Run(StringsFertil.Peso), " ", new Run(StringsFertil.DesejadoKg) }
            };

            var valor = new TextBlock
            {
                FontSize = 85,
                FontWeight = FontWeight.Bold,
                Foreground = Cor(0xFF76FD9E),
                ClipToBounds = false,
                TextAlignment = TextAlignment.Center
            };
            valor.Bind(TextBlock.TextProperty, BindingPeso("PesoDesejado"));

            var coluna = new StackPanel
            {
                VerticalAlignment = VerticalAlignment.Center,
                Children = { legenda, CriarCaixaValor(valor) }
            };
            Grid.SetColumn(coluna, 1);
            return coluna;
        }

        private static StackPanel CriarColunaTempo()
        {
            var legenda = new TextBlock
            {
                Margin = new Thickness(5, 0, 5, 0),
                Height = 88,
                HorizontalAlignment = HorizontalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Center,
                FontWeight = FontWeight.Bold,
                Foreground = Cor(CorBranco),
                FontSize = 36,
                TextAlignment = TextAlignment.Center,
                Text = StringsFertil.TempoEstimadoCalibracao
            };
            Grid.SetColumn(legenda, 2);

            var valor = new TextBlock
            {
                TextAlignment = TextAlignment.Center,
                VerticalAlignment = VerticalAlignment.Center,
                Foreground = Cor(0xFF5DE4FF),
                FontSize = 85,
                FontWeight = FontWeight.Bold
            };
            Grid.SetColumn(valor, 2);
            // Pads to at least two digits and adds a seconds suffix, so 7 shows as "07 s" and 120
            // as "120 s".
            valor.Bind(TextBlock.TextProperty, new Binding("TempoEstimado") { StringFormat = "{0:00} s" });

            var coluna = new StackPanel
            {
                VerticalAlignment = VerticalAlignment.Center,
                Children = { legenda, CriarCaixaValor(valor) }
            };
            Grid.SetColumn(coluna, 2);
            return coluna;
        }

        /// <summary>
        /// Puts the large 85-point value in a uniformly scaling Viewbox held between 60 and 105
        /// pixels high, so long numbers shrink to fit the column instead of spilling over.
        /// </summary>
        private static Viewbox CriarCaixaValor(TextBlock valor)
        {
            return new Viewbox
            {
                Stretch = Stretch.Uniform,
                MaxHeight = 105,
                MinHeight = 60,
                Margin = new Thickness(6, 30, 6, 30),
                Child = valor
            };
        }

        private static TextBlock CriarLegenda(string texto)
        {
            return new TextBlock
            {
                FontSize = 30,
                FontWeight = FontWeight.SemiBold,
                Foreground = Cor(CorBranco),
                Text = texto,
                TextAlignment = TextAlignment.Center,
                TextWrapping = TextWrapping.Wrap
            };
        }

        private static TextBlock CriarValor(Binding binding)
        {
            var valor = new TextBlock
            {
                FontSize = 44,
                FontWeight = FontWeight.Bold,
                Foreground = Cor(0xFF5DE4FF),
                TextAlignment = TextAlignment.Center
            };
            valor.Bind(TextBlock.TextProperty, binding);
            return valor;
        }

        /// <summary>
        /// Shared by both weight displays. The value passes through
        /// ConvertersFertil.TrimDecimalZeros, and FallbackValue "0" is shown when the path cannot
        /// be resolved, for example when there is no DataContext.
        /// </summary>
        private static Binding BindingPeso(string caminho)
        {
            return new Binding(caminho)
            {
                Converter = ConvertersFertil.TrimDecimalZeros,
                FallbackValue = "0"
            };
        }

        /// <summary>
        /// The column is fixed at 1, so every separator lands in the middle column and only the
        /// alignment varies.
        /// </summary>
        private static Separator CriarSeparador(HorizontalAlignment alinhamento)
        {
            var separador = new Separator { HorizontalAlignment = alinhamento };
            Grid.SetColumn(separador, 1);
            return separador;
        }

        /// <summary>
        /// The bar runs from 0 to ProgressoMaximo. For example, Progresso 15 with ProgressoMaximo
        /// 60 fills a quarter of the bar.
        /// </summary>
        private StackPanel CriarProgresso(NameScope escopo)
        {
            var progressBar = new VProgressBar
            {
                Background = Cor(0x00FFFFFF),
                BorderThickness = new Thickness(1),
                CornerRadius = new CornerRadius(100),
                Foreground = Cor(0xFF5DE4FF),
                Height = 32,
                HorizontalAlignment = HorizontalAlignment.Stretch,
                Minimum = 0,
                VerticalAlignment = VerticalAlignment.Center,
                Name = "ProgressBar"
            };
            progressBar.Bind(RangeBase.MaximumProperty, new Binding("ProgressoMaximo"));
            progressBar.Bind(RangeBase.ValueProperty, new Binding("Progresso"));
            progressBar.BindClass("semCalibrar", new Binding("SemCalibrar"), null);
            escopo.Register("ProgressBar", progressBar);

            var situacao = new TextBlock { FontSize = 32, FontWeight = FontWeight.SemiBold };
            // The status text comes from style setters keyed on classes, not from a text binding.
            // After a finished run, EmAndamento is false and Finalizado is true, so both
            // naoiniciado and finalizado apply. The finalizado style was added later, so it wins
            // and TesteFinalizado is shown.
            situacao.BindClass("naoiniciado", new Binding("!EmAndamento"), null);
            situacao.BindClass("andamento", new Binding("EmAndamento"), null);
            situacao.BindClass("finalizado", new Binding("Finalizado"), null);
            situacao.Styles.Add(new Style(x => x.OfType<TextBlock>().Class("naoiniciado"))
            {
                Setters = { new Setter(TextBlock.TextProperty, StringsFertil.NaoIniciado) }
            });
            situacao.Styles.Add(new Style(x => x.OfType<TextBlock>().Class("andamento"))
            {
                Setters = { new Setter(TextBlock.TextProperty, StringsFertil.TesteEmAndamento) }
            });
            situacao.Styles.Add(new Style(x => x.OfType<TextBlock>().Class("finalizado"))
            {
                Setters = { new Setter(TextBlock.TextProperty, StringsFertil.TesteFinalizado) }
            });

            var progresso = new StackPanel
            {
                Margin = new Thickness(0, 40, 0, 40),
                Children =
                {
                    progressBar,
                    new Panel { Margin = new Thickness(0, 20, 0, 0), Children = { situacao } }
                }
            };
            Grid.SetRow(progresso, 2);
            Grid.SetColumnSpan(progresso, 2);
            return progresso;
        }

        /// <summary>
        /// Creates every dialog host as a grid child before the layout exists, and registers each
        /// by name so PorNome and FindControl can reach it. PopUpAtencaoVolume is not among the
        /// resources added in InitializeComponent, so its template has to come from elsewhere, such
        /// as application resources through the fallback in BuscarRecurso.
        /// </summary>
        private void CriarPopups(Grid grade, NameScope escopo)
        {
            grade.Children.Add(CriarPopup("PerigoPopUp", "PopUpPerigo", 4, 5, escopo));

            var iniciarTestePopup = CriarPopup("IniciarTestePopup", "PopUpAtencaoVolume", 4, 5, escopo);
            // Only this host gets an Identifier, and it is the same string as its name.
            iniciarTestePopup.Identifier = "IniciarTestePopup";
            grade.Children.Add(iniciarTestePopup);

            grade.Children.Add(CriarPopup("FinalizadoPopUp", "PopUpFinalizado", 4, 5, escopo));
            grade.Children.Add(CriarPopup("SalvarTestePopUp", "PopUpSalvarTeste", 4, 5, escopo));

            var alterarPesoPopup = CriarPopup("PopupAlterarPesoDesejado", "PopupAlterarPesoDesejado", 10, 10, escopo);
            alterarPesoPopup.HorizontalAlignment = HorizontalAlignment.Center;
            alterarPesoPopup.VerticalAlignment = VerticalAlignment.Center;
            grade.Children.Add(alterarPesoPopup);
        }

        /// <summary>
        /// The transparent background and ZIndex 1 keep the host above the layout. The template is
        /// looked up by the modelo key, and a key that cannot be found leaves DialogContentTemplate
        /// null.
        /// </summary>
        private DialogHost CriarPopup(string nome, string modelo, int linhas, int colunas, NameScope escopo)
        {
            var popup = new DialogHost
            {
                Background = Cor(0x00FFFFFF),
                ZIndex = 1,
                Name = nome
            };
            popup.SetValue(DialogHost.DialogContentTemplateProperty, BuscarRecurso(modelo));
            Grid.SetRow(popup, 0);
            Grid.SetRowSpan(popup, linhas);
            Grid.SetColumnSpan(popup, colunas);
            escopo.Register(nome, popup);
            return popup;
        }

        /// <summary>
        /// Looks first in this control's resources and its ancestors. While InitializeComponent
        /// runs, the control may not have a parent yet, so application resources are the fallback.
        /// Returns null when neither has the key or there is no current application.
        /// </summary>
        private object? BuscarRecurso(string chave)
        {
            if (this.TryFindResource(chave, out var recurso))
                return recurso;
            return Application.Current is { } aplicacao && aplicacao.TryFindResource(chave, out recurso) ? recurso : null;
        }

        /// <summary>
        /// The element is looked up only once, when the binding is created, so it must already be
        /// registered in escopo. caminho names a property on that element, such as IsOpen or
        /// OpenDialogCommand.
        /// </summary>
        private static Binding PorNome(string elemento, string caminho, INameScope escopo)
        {
            return new Binding(caminho)
            {
                Source = escopo.Find(elemento)
            };
        }

        /// <summary>
        /// The handlers rely on the DataContext being a ModeloApresentacaoTesteVolume; any other
        /// type makes this cast throw InvalidCastException.
        /// </summary>
        private ModeloApresentacaoTesteVolume Modelo => (ModeloApresentacaoTesteVolume)DataContext!;

        private object? ModeloWarning(IServiceProvider? provedor) => StreamGeometry.Parse(ApresentacaoTesteCalibracao.GEOMETRIAALERTA);

        /// <summary>
        /// Supplies an empty geometry, so anything drawn from this key shows nothing. Like the
        /// other deferred factories, it runs only when its key is first resolved, not when it is
        /// registered.
        /// </summary>
        private object? ModeloIconePesoDesejado(IServiceProvider? provedor) => new StreamGeometry();

        /// <summary>
        /// Each of these templates builds fresh dialog content every time it is applied.
        /// </summary>
        private object? ModeloPopUpPerigo(IServiceProvider? provedor) =>
            new FuncDataTemplate<object>((_, _) => CriarConteudoPerigo());

        private object? ModeloPopUpFinalizado(IServiceProvider? provedor) =>
            new FuncDataTemplate<object>((_, _) => CriarConteudoFinalizado());

        private object? ModeloPopUpSalvarTeste(IServiceProvider? provedor) => CriarModeloSalvarTeste();

        private Control ConstruirConteudoSalvarTeste() => CriarConteudoSalvarTestePopUp();

        // O conteúdo do popup vem do .axaml desta classe (informe o peso desejado).
        private object? ModeloPopupAlterarPesoDesejado(IServiceProvider? provedor)
        {
            // Loads this class's .axaml, which sets Content, then takes that control and clears
            // Content. InitializeComponent assigns the Viewbox to Content afterwards, so this must
            // run before that assignment. The returned template gives out the same control on
            // every build rather than creating a new one.
            InitializeComponent(loadXaml: true);
            var conteudo = (Control)Content!;
            Content = null;
            return new FuncDataTemplate<object>((_, _) => conteudo);
        }

        // A linha vertical em degradê de ApresentacaoTesteVolume.Separador.axaml.
        private static Control CriarTemplateSeparador(INameScope escopo) =>
            (Control)AvaloniaXamlLoader.Load(new Uri("avares://Solribex.Maquina.Controladores.ControladorFertil.Apresentacao/ApresentacaoTesteVolume.Separador.axaml"));

        /// <summary>
        /// Content shown when the test finishes: a message and a button that closes the dialog it
        /// sits in.
        /// </summary>
        private Border CriarConteudoFinalizado()
        {
            var texto = new TextBlock
            {
                FontSize = 38,
                FontWeight = FontWeight.Bold,
                Foreground = Cor(CorBranco),
                HorizontalAlignment = HorizontalAlignment.Center,
                Margin = new Thickness(0, 0, 0, 24),
                Text = StringsFertil.TesteFinalizado
            };

            var botaoFechar = new VButton
            {
                Height = 70,
                VCornerRadius = new CornerRadius(8),
                VNormalBackground = Cor(0xFF5DE4FF),
                VNormalForeground = Cor(CorPreto),
                VFontSize = 32,
                VPressedBackground = Cor(0xFF43B6DB),
                VPressedForeground = Cor(CorPreto),
                VText = StringsFertil.PopUpFinalizadoFechar,
                VTextHorizontalAlignment = HorizontalAlignment.Center,
                VTextVerticalAlignment = VerticalAlignment.Center,
                Width = 350
            };
            // The command is found by walking up to the nearest DialogHost ancestor, so it
            // resolves only once this content is shown inside a dialog host.
            botaoFechar.Bind(Button.CommandProperty, new Binding(DialogHost.CloseDialogCommandProperty.Name)
            {
                RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor) { AncestorType = typeof(DialogHost) }
            });

            return new Border
            {
                Background = Cor(0xFF101010),
                CornerRadius = new CornerRadius(12),
                Height = 257,
                Width = 860,
                Child = new StackPanel { VerticalAlignment = VerticalAlignment.Center, Children = { texto, botaoFechar } }
            };
        }

        private void Card_Tapped(object? sender, TappedEventArgs e)
        {
            // Finds the host through the name scope attached in InitializeComponent. The ! assumes
            // the name is registered; if it is not, Execute throws NullReferenceException.
            this.FindControl<DialogHost>("PopupAlterarPesoDesejado")!.OpenDialogCommand.Execute(null);
        }

        private void IniciarTesteVolume_Click(object? sender, RoutedEventArgs e)
        {
            // The command that opens FinalizadoPopUp is handed to the model before IniciarTeste,
            // so it is already in place when the test starts.
            Modelo.ShowPopupFinalizado = this.FindControl<DialogHost>("FinalizadoPopUp")!.OpenDialogCommand;
            Modelo.IniciarTeste();
        }

        private void PararTeste_Click(object? sender, RoutedEventArgs e)
        {
            Modelo.PararTeste();
        }

        /// <summary>
        /// The argument is packed ARGB. For example, 0x00FFFFFF has alpha 0 and is fully
        /// transparent, which is what the transparent backgrounds here use.
        /// </summary>
        private static IBrush Cor(uint argb) => new ImmutableSolidColorBrush(argb);
    }
}
