using System.Linq;
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Avalonia.Media;
using Solribex.Maquina.Apresentacao;
using Xunit;

namespace Testes;

public class TabelaCalibracaoTests
{
    [AvaloniaFact]
    public void MostraAsColetasValidasEmVerdeEAsOutrasEmVermelho()
    {
        var janela = Tela.Abrir("ApresentacaoTabelaCalibracao");
        var linhas = janela.Achar<ItemsControl>().GetRealizedContainers().Select(c => c.Achar<Border>()).ToList();

        Assert.Equal(["1 9.7 20 0.485 +1.0", "2 11 20 0.55 +14.6"],
            linhas.Select(l => string.Join(" ", l.Achar<Grid>().Children.OfType<TextBlock>().Select(t => t.Text))));
        Assert.Equal([0xFF7B9E66u, 0x75CE2733u], linhas.Select(l => ((ISolidColorBrush)l.Background!).Color.ToUInt32()));

        janela.Clicar("Voltar");
        Assert.Equal("Voltar", Navegacao.Historico.Last());
    }
}
