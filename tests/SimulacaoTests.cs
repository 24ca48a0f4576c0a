/*
 * Exercises the hydraulic simulation screen and its view model. New speed or dose values entered
 * in popups must change the target RPM of the simulated motors, and empty or negative entries must
 * be refused.
 */
using System.Linq;
using System.Threading.Tasks;
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Avalonia.VisualTree;
using Exemplo;
using Solribex.Apresentacao.Avalonia.Inputs.TextBoxTypes.NumericNullTextBoxes;
using Solribex.Apresentacao.Avalonia.PopUp.DialogHostComp;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao;
using Solribex.Maquina.Embarcado;
using Xunit;

namespace Testes;

/// <summary>
/// Shares an xUnit collection with TesteRpmMaximoTests, so the two classes, which both drive the
/// shared simulated motors, do not run in parallel.
/// </summary>
[Collection("Motores simulados")]
public class SimulacaoTests
{
    [AvaloniaFact]
    public async Task VelocidadeEDoseNovasMudamORpmEADoseReal()
    {
        var controlador = Hospedeiro.CriarControlador();
        var janela = Tela.Abrir("ApresentacaoSimulacaoHidraulico", controlador);
        var (ureia, map) = (ControladorEmbarcadoSimulado.Motor(11), ControladorEmbarcadoSimulado.Motor(21));

        janela.Clicar(janela.Achar<Border>(b => b.Name == "BarGraphicSpeedometer"));
        // Single also proves that exactly one dialog is open at this point.
        var popup = janela.GetVisualDescendants().OfType<DialogHost>().Single(d => d.IsOpen);
        janela.Digitar(popup.Achar<FloatNumericNullTextBox>(), "");
        Assert.False(popup.Botao("Alterar").IsEffectivelyEnabled);
        janela.Digitar(popup.Achar<FloatNumericNullTextBox>(), "12");
        janela.Clicar(popup.Botao("Alterar"));
        Assert.False(popup.IsOpen);
        Assert.Contains(Textos(janela), t => t == "12 km/h");
        // 12,5 m x 12 km/h = 0,25 ha/min; Ureia 150 kg/ha = 37,5 kg/min / 0,48 kg/volta; MAP 200 kg/ha = 50 kg/min / 0,52
        Assert.Equal(78.125f, ureia.RpmAlvo, 0.01f);
        Assert.Equal(96.154f, map.RpmAlvo, 0.01f);
        await janela.Esperar(0.6);
        // After the motors have turned for a while, the real dose of the first product settles
        // within 0.5 of its 150 kg/ha target.
        Assert.Equal(150, controlador.Produtos[0].DoseReal, 0.5f);
        Assert.Contains(Textos(janela), t => t == "78 RPM");

        // Picks the first product card by its data type and width. Its popup edits the Ureia dose.
        janela.Clicar(janela.Achar<Border>(b => b.DataContext is { } p && p.GetType().Name == "SimulacaoProduto" && b.Width == 380));
        popup = janela.GetVisualDescendants().OfType<DialogHost>().Single(d => d.IsOpen);
        janela.Digitar(popup.Achar<FloatNumericNullTextBox>(), "300");
        janela.Clicar(popup.Botao("Alterar"));
        Assert.Equal(300, controlador.Produtos[0].DoseTeorica);
        // 300 kg/ha at 0.25 ha/min is 75 kg/min, and 75 / 0.48 gives 156.25 RPM. The MAP motor
        // keeps its value.
        Assert.Equal(156.25f, ureia.RpmAlvo, 0.01f);
        Assert.Equal(96.154f, map.RpmAlvo, 0.01f);

        janela.Close();
        // Closing the window stops the simulation and sets the target back to 0.
        Assert.Equal(0, ureia.RpmAlvo);
    }

    [AvaloniaFact]
    public void ValorVazioOuNegativoNaoAlteraEProdutoSemCalibracaoNaoGira()
    {
        var modelo = new ModeloApresentacaoSimulacaoPosicional(Hospedeiro.CriarControlador());
        modelo.NovaDoseTeorica = -5;
        modelo.NovaVelocidadeSimulada = -1;
        Assert.False(modelo.DoseTeoricaValida || modelo.PodeAlterarVelocidade);
        modelo.NovaDoseTeorica = null;
        modelo.NovaVelocidadeSimulada = null;
        Assert.False(modelo.DoseTeoricaValida || modelo.PodeAlterarVelocidade);
        Assert.Equal(0, modelo.Produtos[2].RpmMotor);
        Assert.Equal(0, ControladorEmbarcadoSimulado.Motor(31).RpmAlvo);
        // No window owns this model, so it is stopped directly.
        modelo.Parar();
    }

    private static string?[] Textos(Window janela) =>
        janela.GetVisualDescendants().OfType<TextBlock>().Where(t => t.IsEffectivelyVisible).Select(t => t.Text).ToArray();
}
