/*
 * Drives the volume test screen. The user enters a desired weight, reads the estimated time,
 * starts after the danger prompt, and the test checks how far the simulated motor turned. Other
 * tests cover stopping, switching product or section mid-test, and the culture-dependent decimal
 * separator in the weight box. The last test uses the view model without a window.
 */
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Avalonia.VisualTree;
using Exemplo;
using Solribex.Apresentacao.Avalonia.Inputs;
using Solribex.Apresentacao.Avalonia.Inputs.TextBoxTypes.NumericNullTextBoxes;
using Solribex.Apresentacao.Avalonia.PopUp.DialogHostComp;
using Solribex.Apresentacao.Avalonia.ProgressBars;
using Solribex.Maquina.Apresentacao;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao;
using Solribex.Maquina.Embarcado;
using Xunit;

namespace Testes;

public class TesteVolumeTests
{
    /// <summary>
    /// Opens the weight popup by clicking the estimate card, types the weight and confirms it.
    /// </summary>
    private static void InformarPeso(Window janela, string peso)
    {
        janela.Clicar(janela.Achar<TextBlock>(t => t.Text == "Tempo estimado"));
        janela.Digitar(janela.Achar<FloatNumericNullTextBox>(), peso);
        janela.Clicar("Alterar");
    }

    [AvaloniaFact]
    public async Task EntregaOPesoDesejadoEFinaliza()
    {
        var controlador = Hospedeiro.CriarControlador();
        var janela = Tela.Abrir("ApresentacaoTesteVolume", controlador);
        var motor = ControladorEmbarcadoSimulado.Motor(controlador.Produtos[0].Secoes[0].IdMotor);
        // The simulated motor's turn counter is shared across tests, so only the difference from
        // this starting value is checked.
        var voltasAntes = motor.Voltas;

        janela.Clicar(janela.Achar<TextBlock>(t => t.Text == "Tempo estimado"));
        var caixa = janela.Achar<FloatNumericNullTextBox>();
        // Alterar stays disabled while the box is empty.
        Assert.False(janela.Botao("Alterar").IsEffectivelyEnabled);
        janela.Digitar(caixa, "0.5");
        janela.Clicar("Alterar");
        // The estimates in this file all fit weight / 0.48 seconds rounded to whole seconds: 0.5
        // kg gives 01 s, 2.5 kg gives 05 s and 10 kg gives 21 s.
        Assert.NotNull(janela.Achar<TextBlock>(t => t.Text == "01 s"));

        janela.Clicar("Iniciar");
        janela.Clicar(janela.Achar<DialogHost>(d => d.Name == "PerigoPopUp").Botao("Iniciar"));
        await janela.Esperar(0.5);
        Assert.True(motor.Rpm > 0);
        Assert.NotNull(janela.Achar<TextBlock>(t => t.Text == "Teste em andamento"));

        await janela.Esperar(1.5);
        Assert.NotNull(janela.Achar<TextBlock>(t => t.Text == "Teste finalizado"));
        Assert.True(janela.Achar<DialogHost>(d => d.Name == "FinalizadoPopUp").IsOpen);
        // 0.5 kg at 0.48 kg per turn is about 1.042 turns.
        Assert.Equal(0.5 / 0.48, motor.Voltas - voltasAntes, 3);
        janela.Clicar("Fechar");

        janela.Achar<VComboBox>().SelectedIndex = 1;
        Tela.Processar(janela);
        // Choosing another entry resets the status and the progress bar.
        Assert.NotNull(janela.Achar<TextBlock>(t => t.Text == "Não iniciado"));
        Assert.Equal(0, janela.Achar<VProgressBar>().Value);

        janela.Clicar("Voltar");
        Assert.Equal("Voltar", Navegacao.Historico.Last());
    }

    [AvaloniaFact]
    public void OPesoTemOSeparadorDecimalDaCultura()
    {
        var cultura = CultureInfo.CurrentCulture;
        // In pt-BR the decimal separator is a comma. The previous culture is restored in finally.
        CultureInfo.CurrentCulture = new CultureInfo("pt-BR");
        try
        {
            var janela = Tela.Abrir("ApresentacaoTesteVolume");
            janela.Clicar(janela.Achar<TextBlock>(t => t.Text == "Tempo estimado"));
            var caixa = janela.Achar<FloatNumericNullTextBox>();
            janela.Digitar(caixa, "2.5");
            // The dot is not accepted as a separator, leaving only the digits 25.
            Assert.Equal("25", caixa.VTextClaro);
            janela.Digitar(caixa, "2,5");
            janela.Clicar("Alterar");
            Assert.NotNull(janela.Achar<TextBlock>(t => t.Text == "05 s"));
        }
        finally
        {
            CultureInfo.CurrentCulture = cultura;
        }
    }

    [AvaloniaFact]
    public async Task PararInterrompeESemCalibracaoTravaOCartao()
    {
        var controlador = Hospedeiro.CriarControlador();
        var janela = Tela.Abrir("ApresentacaoTesteVolume", controlador);
        var motor = ControladorEmbarcadoSimulado.Motor(controlador.Produtos[0].Secoes[0].IdMotor);

        InformarPeso(janela, "10");
        Assert.NotNull(janela.Achar<TextBlock>(t => t.Text == "21 s"));
        janela.Clicar("Iniciar");
        janela.Clicar(janela.Achar<DialogHost>(d => d.Name == "PerigoPopUp").Botao("Iniciar"));
        await janela.Esperar(0.3);
        janela.Clicar("Parar");
        await janela.Esperar(0.5);
        Assert.Equal(0, motor.Rpm);
        Assert.NotNull(janela.Achar<TextBlock>(t => t.Text == "Não iniciado"));

        var combos = janela.GetVisualDescendants().OfType<VComboBox>().ToList();
        combos[0].SelectedIndex = 2;
        Tela.Processar(janela);
        // After switching to the third product, the section list holds Seção 1, and both the
        // weight card and Iniciar are disabled.
        Assert.Equal("Seção 1", combos[1].SelectedItem?.ToString());
        var cartao = janela.Achar<TextBlock>(t => t.Text == "Tempo estimado");
        Assert.False(cartao.IsEffectivelyEnabled);
        Assert.False(janela.Botao("Iniciar").IsEffectivelyEnabled);
    }

    [AvaloniaFact]
    public void TrocarASecaoNoMeioDoTesteOInterrompe()
    {
        var controlador = Hospedeiro.CriarControlador();
        // The view model is used without a window, so the test can switch the section while a test
        // is running.
        var modelo = new ModeloApresentacaoTesteVolume(controlador) { IndiceProdutoSelecionado = 1, PesoDesejado = 10 };
        modelo.IndiceSecaoSelecionada = 1;
        modelo.IniciarTeste();
        Assert.True(modelo.EmAndamento);
        modelo.IndiceSecaoSelecionada = 2;
        Assert.False(modelo.EmAndamento);
        // Leaving the section stops its motor, the one of product 1, section 1.
        Assert.Equal(0, ControladorEmbarcadoSimulado.Motor(controlador.Produtos[1].Secoes[1].IdMotor).RpmAlvo);
    }
}
