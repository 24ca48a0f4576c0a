/*
 * Runs the calibration test screen as a user would: confirm the danger prompt, let the simulated
 * motor turn, read the collected weight and save it as the product's calibration. It also checks
 * stopping a run early and clearing the samples for a new test. A second test checks that the
 * controller's name notification is shown in the colours it was published with.
 */
using System.Linq;
using System.Threading.Tasks;
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Avalonia.Media;
using Exemplo;
using Solribex.Apresentacao.Avalonia.PopUp.DialogHostComp;
using Solribex.Maquina.Apresentacao.ModeloApresentacao.Indicacoes;
using Solribex.Maquina.Embarcado;
using Solribex.Maquina.Embarcado.Componentes.Mensagens;
using Xunit;

namespace Testes;

public class TesteCalibracaoTests
{
    [AvaloniaFact]
    public async Task ColetaOPesoDoProdutoAtivoESalvaACalibracao()
    {
        var controlador = Hospedeiro.CriarControlador();
        var produto = controlador.Produtos[1]; // o MAP, ativo no terminal: 0,55 kg por volta no motor
        (produto.GirosNoTesteDoMotor, produto.RpmNoTesteDoMotor) = (2, 180);
        // The collection follows the product that is active when the screen opens. Resetting to -1
        // right after keeps the shared terminal setting out of other tests.
        Terminal.Descarregada().CalibracaoCialde.Ativo = 1;
        var janela = Tela.Abrir("ApresentacaoTesteCalibracao", controlador);
        Terminal.Descarregada().CalibracaoCialde.Ativo = -1;
        DialogHost Popup(string nome) => janela.Achar<DialogHost>(d => d.Name == nome);
        // Joins each row's text runs with " = " and the rows with "|", so an empty list gives an
        // empty string.
        string Coletas() => string.Join("|", janela.Achar<ItemsControl>().GetRealizedContainers()
            .Select(c => string.Join(" = ", c.Achar<Grid>().Children.OfType<TextBlock>().Select(t => t.Inlines!.Text))));

        janela.Clicar("Iniciar");
        Assert.True(Popup("PerigoPopUp").IsOpen);
        janela.Clicar(Popup("PerigoPopUp").Botao("Iniciar"));
        Assert.False(Popup("PerigoPopUp").IsOpen);
        janela.Clicar("Calibrar");
        Assert.False(Popup("IniciarTestePopup").IsOpen);
        Assert.True(janela.Botao("Parar").IsVisible);
        await janela.Esperar(1.6);
        // The 2 turns set for the test at 0.55 kg per turn give one sample of 1.1 kg, and the
        // progress bar ends full.
        Assert.Equal("Coleta  1 = 1.1  Kg", Coletas());
        Assert.Equal(100, janela.Achar<ProgressBar>().Value / janela.Achar<ProgressBar>().Maximum * 100, 3);

        janela.Clicar("Iniciar");
        janela.Clicar(Popup("PerigoPopUp").Botao("Iniciar"));
        janela.Clicar("Calibrar");
        await janela.Esperar(0.2);
        // A run stopped early sets the target RPM to 0 and adds no sample.
        janela.Clicar("Parar");
        Assert.Equal(0, ControladorEmbarcadoSimulado.Motor(produto.IdMotor).RpmAlvo);
        await janela.Esperar(0.5);
        Assert.Equal("Coleta  1 = 1.1  Kg", Coletas());

        janela.Clicar("Salvar");
        janela.Clicar(Popup("SalvarTeste").Botao("Salvar"));
        Assert.False(Popup("SalvarTeste").IsOpen);
        // Saving stores 1.1 kg / 2 turns = 0.55 as the calibration and keeps the sample.
        Assert.Equal(0.55f, produto.Calibracao);
        Assert.Equal([1.1f], produto.AmostrasCalibracao.Select(a => a.Peso));

        janela.Clicar("Novo teste");
        // Refusing a new test keeps the samples, while accepting it clears the list.
        janela.Clicar("Não");
        Assert.Equal("Coleta  1 = 1.1  Kg", Coletas());
        janela.Clicar("Novo teste");
        janela.Clicar("Sim");
        Assert.False(Popup("NovoTeste").IsOpen);
        Assert.Equal("", Coletas());
    }

    [AvaloniaFact]
    public void MostraANotificacaoDoControladorNasSuasCores()
    {
        ControladorNomeNotificacao.Notificar("#FFFF575D", "#FF040404", "Sem comunicação");
        try
        {
            var texto = Tela.Abrir("ApresentacaoTesteCalibracao").Achar<TextBlock>(t => t.Text == "Sem comunicação");
            Assert.Equal(Color.Parse("#FFFF575D"), ((ISolidColorBrush)((Border)texto.Parent!).Background!).Color);
            Assert.Equal(Color.Parse("#FF040404"), ((ISolidColorBrush)texto.Foreground!).Color);
        }
        finally
        {
            // The notification is shared state, so it is cleared in finally even when an assertion
            // fails.
            ControladorNomeNotificacao.Notificar("#00000000", "#FFFFFFFF", "");
        }
    }
}
