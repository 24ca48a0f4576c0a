/*
 * Checks the calibration table screen. It shows one row per collected sample with its computed
 * values and a background colour per row, and the deviation is measured against the calibration of
 * the active product.
 */
using System.Linq;
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Avalonia.Media;
using Solribex.Maquina.Apresentacao;
using Solribex.Maquina.Apresentacao.ModeloApresentacao.Indicacoes;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao.Cadastro;
using Xunit;

namespace Testes;

public class TabelaCalibracaoTests
{
    [AvaloniaFact]
    public void MostraAsColetasValidasEmVerdeEAsOutrasEmVermelho()
    {
        var janela = Tela.Abrir("ApresentacaoTabelaCalibracao");
        var linhas = janela.Achar<ItemsControl>().GetRealizedContainers().Select(c => c.Achar<Border>()).ToList();

        // The columns are the sample number, the weight, 20, the weight divided by 20, and the
        // deviation in percent. For the first row, 9.7 / 20 = 0.485 and 0.485 / 0.48 − 1 ≈ +1.0 %.
        // For the second, 11 / 20 = 0.55, about +14.6 %.
        Assert.Equal(["1 9.7 20 0.485 +1.0", "2 11 20 0.55 +14.6"],
            linhas.Select(l => string.Join(" ", l.Achar<Grid>().Children.OfType<TextBlock>().Select(t => t.Text))));
        Assert.Equal([0xFF7B9E66u, 0x75CE2733u], linhas.Select(l => ((ISolidColorBrush)l.Background!).Color.ToUInt32()));

        janela.Clicar("Voltar");
        Assert.Equal("Voltar", Navegacao.Historico.Last());
    }

    [AvaloniaFact]
    public void MostraAsColetasDoProdutoAtivo()
    {
        var controlador = Exemplo.Hospedeiro.CriarControlador();
        controlador.Produtos[1].AmostrasCalibracao.Add(new AmostraCalibracao(1, 11f, 20));
        // The table follows the product that is active when the screen opens. Resetting to -1
        // right after keeps the shared terminal setting out of other tests.
        Terminal.Descarregada().CalibracaoCialde.Ativo = 1;
        var janela = Tela.Abrir("ApresentacaoTabelaCalibracao", controlador);
        Terminal.Descarregada().CalibracaoCialde.Ativo = -1;

        // +5,8 % da calibração do MAP (0,52); da Ureia (0,48) seria +14,6 %.
        var linha = Assert.Single(janela.Achar<ItemsControl>().GetRealizedContainers());
        Assert.Equal("1 11 20 0.55 +5.8", string.Join(" ", linha.Achar<Grid>().Children.OfType<TextBlock>().Select(t => t.Text)));
    }
}
