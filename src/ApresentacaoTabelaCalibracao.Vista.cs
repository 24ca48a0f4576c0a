/*
 * Builds the calibration table screen in code: a heading bound to the product's current
 * calibration, a header row, one row per item in Linhas, and a back button bound to VoltarCommand,
 * all inside a SolribexLayout. The header and the data rows both go through CriarGrade, so they
 * share the same five equal columns and text styling. One converter instance is created per
 * InitializeComponent call and shared by every row template.
 */
using System;
using System.Runtime.CompilerServices;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Templates;
using Avalonia.Data;
using Avalonia.Layout;
using Avalonia.Markup.Xaml.Converters;
using Avalonia.Media.Immutable;
using Solribex.Apresentacao.Avalonia.Buttons;
using Solribex.Apresentacao.Avalonia.Layout;
using Solribex.Apresentacao.Avalonia.Preview;
using Solribex.Maquina.Controladores.ControladorFertil.Apresentacao.Converters;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao.Base;

namespace Solribex.Maquina.Controladores.ControladorFertil.Apresentacao
{
    public partial class ApresentacaoTabelaCalibracao : UserControl<ModeloApresentacaoTabelaCalibracao, EntradaTabelaCalibracao, Void>
    {
        // Resource converter: #FF7B9E66 when true, #75CE2733 when false.
        private static ConvertBoolToColor CriarConversorCor()
        {
            ConvertBoolToColor conversor = new ConvertBoolToColor();
            conversor.ColorForTrue = new ImmutableSolidColorBrush(0xFF7B9E66u);
            conversor.ColorForFalse = new ImmutableSolidColorBrush(0x75CE2733u);
            return conversor;
        }

        private void InitializeComponent()
        {
            ConvertBoolToColor conversorCor = CriarConversorCor();

            var calibracao = new TextBlock { FontSize = 32, Foreground = new ImmutableSolidColorBrush(0xFFD1D3D4u), HorizontalAlignment = HorizontalAlignment.Center, Margin = new Thickness(0, 32, 0, 24) };
            calibracao.Bind(TextBlock.TextProperty, new Binding("Produto.Calibracao") { StringFormat = StringsFertil.PesoCalibracaoAtual + ": {0:0.###} " + StringsFertil.KgPorVolta });

            var linhas = new ItemsControl { ItemTemplate = new FuncDataTemplate<LinhaTabelaCalibracao>((_, _) => CriarLinha(conversorCor)) };
            linhas.Bind(ItemsControl.ItemsSourceProperty, new Binding(nameof(ModeloApresentacaoTabelaCalibracao.Linhas)));

            var tabela = new StackPanel { Width = 1000 };
            tabela.Children.Add(calibracao);
            tabela.Children.Add(CriarGrade(new TextBlock { Text = StringsFertil.Coleta }, new TextBlock { Text = StringsFertil.Peso }, new TextBlock { Text = StringsFertil.Voltas },
                new TextBlock { Text = StringsFertil.KgPorVolta }, new TextBlock { Text = StringsFertil.DesvioPercentual }));
            tabela.Children.Add(linhas);

            var voltar = new VButton
            {
                Height = 70,
                HorizontalAlignment = HorizontalAlignment.Left,
                Margin = new Thickness(48, 0, 0, 48),
                VBorderThickness = new Thickness(2),
                VCornerRadius = new CornerRadius(100),
                VFontSize = 32,
                VFontWeight = Avalonia.Media.FontWeight.SemiBold,
                VNormalBackground = new ImmutableSolidColorBrush(0xFF040404u),
                VNormalBorderBrush = new ImmutableSolidColorBrush(0xFF9DFDFFu),
                VNormalForeground = new ImmutableSolidColorBrush(0xFF9DFDFFu),
                VPressedBackground = new ImmutableSolidColorBrush(0xFF43B6DBu),
                VPressedForeground = new ImmutableSolidColorBrush(0xFF040404u),
                VText = StringsFertil.Voltar,
                Width = 172,
            };
            voltar.Bind(Button.CommandProperty, new Binding(nameof(ModeloApresentacaoTabelaCalibracao.VoltarCommand)));

            Content = new SolribexLayout { Title = StringsFertil.TabelaDeCalibracao, Content = tabela, FooterContent = voltar };
        }

        // Uma coleta: número, peso, voltas, kg por volta e desvio, no fundo verde (válida) ou vermelho.
        private static Border CriarLinha(ConvertBoolToColor conversorCor)
        {
            // Binding paths resolve against each row's data context, a LinhaTabelaCalibracao item
            // from Linhas.
            TextBlock Valor(string caminho, string formato)
            {
                var texto = new TextBlock();
                texto.Bind(TextBlock.TextProperty, new Binding(caminho) { StringFormat = formato });
                return texto;
            }

            // The deviation format forces a sign: 2.345 shows "+2.3" and -1.26 shows "-1.3". A
            // value that rounds to zero, such as -0.04, uses the third section and shows "0.0".
            var linha = CriarGrade(Valor("Amostra.Numero", "{0}"), Valor("Amostra.Peso", "{0:0.##}"), Valor("Amostra.Voltas", "{0:0.#}"),
                Valor("Amostra.KgPorVolta", "{0:0.###}"), Valor(nameof(LinhaTabelaCalibracao.Desvio), "{0:+0.0;-0.0;0.0}"));
            // Valida picks one of the converter's two brushes for the whole row.
            linha.Bind(Border.BackgroundProperty, new Binding(nameof(LinhaTabelaCalibracao.Valida)) { Converter = conversorCor });
            return linha;
        }

        private static Border CriarGrade(params TextBlock[] colunas)
        {
            var grade = new Grid { ColumnDefinitions = new ColumnDefinitions("*,*,*,*,*") };
            // Each TextBlock's position in the array becomes its grid column, and both callers
            // pass five.
            for (var coluna = 0; coluna < colunas.Length; coluna++)
            {
                colunas[coluna].FontSize = 32;
                colunas[coluna].HorizontalAlignment = HorizontalAlignment.Center;
                Grid.SetColumn(colunas[coluna], coluna);
                grade.Children.Add(colunas[coluna]);
            }
            // The header row gets the same Border, but its background is never bound.
            return new Border { CornerRadius = new CornerRadius(8), Margin = new Thickness(0, 4), Padding = new Thickness(0, 12), Child = grade };
        }
    }
}
