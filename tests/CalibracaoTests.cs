using System.Linq;
using System.Threading.Tasks;
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Exemplo;
using Solribex.Apresentacao.Avalonia.PopUp.DialogHostComp;
using Solribex.Maquina.Apresentacao;
using Xunit;

namespace Testes;

public class CalibracaoTests
{
    /// <summary>Abre a calibração da Ureia (0,5 kg por volta no motor) com um teste curto: 2 giros a 180 RPM.</summary>
    private static (Window, Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao.Cadastro.ModeloControladorFertil) Abrir()
    {
        var controlador = Hospedeiro.CriarControlador();
        // A short run of 2 turns at 180 RPM lasts 2/180 min, about 0.67 s. That fits well inside
        // the 5 s that EsperarColeta allows.
        controlador.Produtos[0].GirosNoTesteDoMotor = 2;
        controlador.Produtos[0].RpmNoTesteDoMotor = 180;
        return (Tela.Abrir("ApresentacaoCalibracaoHidraulico", controlador), controlador);
    }

    private static void IniciarColeta(Window janela)
    {
        janela.Clicar("Iniciar");
        janela.Clicar("Iniciar"); // o do popup de perigo
        janela.Clicar("Calibrar");
    }

    private static async Task EsperarColeta(Window janela, DialogHost coletaFinalizada)
    {
        // This polls at most 50 × 0.1 s = 5 s and returns quietly on timeout, so callers must
        // assert IsOpen themselves.
        for (var i = 0; i < 50 && !coletaFinalizada.IsOpen; i++)
            await janela.Esperar(0.1);
    }

    [AvaloniaFact]
    public async Task ColetaSalvaENovoTeste()
    {
        var (janela, controlador) = Abrir();
        var coletas = janela.Achar<ItemsControl>();
        var coletaFinalizada = janela.Achar<DialogHost>(d => d.Name == "ColetaFinalizada");
        // 10.1/21 ≈ 0.48095, which the label rounds to three decimals as 0.481.
        controlador.Produtos[0].Calibracao = 10.1f / 21;
        Tela.Processar(janela);
        Assert.Equal("Calibração atual: 0.481 kg/volta", janela.Achar<TextBlock>(t => t.Classes.Contains("Rotulo")).Inlines!.Text);

        IniciarColeta(janela);
        await EsperarColeta(janela, coletaFinalizada);
        Assert.True(coletaFinalizada.IsOpen);
        var coleta = Assert.Single(coletas.Items.Cast<dynamic>());
        // The two test turns at the Ureia's 0.5 kg per turn give 2 × 0.5 = 1 kg.
        Assert.Equal(1f, (float)coleta.Peso);
        janela.Clicar("Fechar");
        Assert.False(coletaFinalizada.IsOpen);
        Assert.Equal("ApresentacaoInformacoesProduto", Navegacao.Historico.Last());

        janela.Clicar("Salvar");
        janela.Clicar("Salvar"); // o do popup
        // Saving replaces the calibration with the sample's 1 kg / 2 turns = 0.5 kg per turn and
        // keeps the sample.
        Assert.Equal(0.5f, controlador.Produtos[0].Calibracao);
        Assert.Single(controlador.Produtos[0].AmostrasCalibracao);

        // Starting a new test clears only the collected list. The saved calibration stays at 0.5.
        janela.Clicar("Novo teste");
        janela.Clicar("Sim");
        Assert.Empty(coletas.Items);
        Assert.Equal(0.5f, controlador.Produtos[0].Calibracao);
    }

    [AvaloniaFact]
    public async Task PararDescartaAColeta()
    {
        var (janela, _) = Abrir();
        var coletaFinalizada = janela.Achar<DialogHost>(d => d.Name == "ColetaFinalizada");

        IniciarColeta(janela);
        // The 0.2 s wait lets the motor start before it is stopped, well before the roughly 0.67 s
        // run would end.
        await janela.Esperar(0.2);
        janela.Clicar("Parar");
        // Waiting the full 5 s shows that a stopped run never opens the finished popup and adds no
        // sample.
        await EsperarColeta(janela, coletaFinalizada);
        Assert.False(coletaFinalizada.IsOpen);
        Assert.Empty(janela.Achar<ItemsControl>().Items);
        Assert.True(janela.Botao("Iniciar").IsEffectivelyEnabled);
    }
}
