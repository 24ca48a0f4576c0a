/*
 * Drives the positional motor configuration screens in a headless window against the simulated
 * embedded controller, then checks what reached the simulated motors or the controller model.
 * Motor values set on ControladorEmbarcadoSimulado persist across tests, so each test sets the
 * values it later reads. The last test skips the UI and sends protocol frames straight to the
 * simulated responder, checking the serialize, answer and deserialize round trip and the rejection
 * of a corrupted frame.
 */
using System.Linq;
using System.Threading.Tasks;
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Avalonia.VisualTree;
using Bib.Comunicacao.ProtocoloFertil.MensagemEventoChanged;
using Exemplo;
using Solribex.Apresentacao.Avalonia.Inputs;
using Solribex.Apresentacao.Avalonia.Inputs.TextBoxTypes.NumericNullTextBoxes;
using Solribex.Apresentacao.Avalonia.PopUp.DialogHostComp;
using Solribex.Maquina.Apresentacao;
using Solribex.Maquina.Embarcado;
using Solribex.Maquina.Embarcado.Componentes.Mensagens.Mensagens.MensagensMotor;
using Xunit;

namespace Testes;

public class MotorPosicionalTests
{
    /// <summary>
    /// Finds the float box by its description text. Achar returns the first visible match and
    /// throws if none is visible.
    /// </summary>
    private static FloatNumericNullTextBox MinimoInicial(Window janela) => janela.Achar<FloatNumericNullTextBox>(c => c.VDescriptionText == "Mínimo inicial");

    /// <summary>Escolhe o produto e a seção como o usuário; a tela lê o motor da seção.</summary>
    private static async Task Escolher(Window janela, int produto, int secao)
    {
        // The first visible VComboBox in tree order is taken as the section list, and the other
        // one as the product list.
        var secoes = janela.Achar<VComboBox>();
        janela.Achar<VComboBox>(c => c != secoes).SelectedIndex = produto;
        secoes.SelectedIndex = secao;
        await janela.Esperar(0.3);
    }

    /// <summary>
    /// Uses Any rather than Achar, so a missing or hidden message gives false instead of an
    /// exception from First.
    /// </summary>
    private static bool Desconectada(Window janela) =>
        janela.GetVisualDescendants().OfType<TextBlock>().Any(t => t.Text == "Eletrônica Desconectada" && t.IsEffectivelyVisible);

    [AvaloniaFact]
    public async Task EnviaOPwmMinimoAoMotorEReabreComEle()
    {
        // The screen opens on motor 11, so presetting 42 shows that the box is filled from the
        // motor.
        var motor = ControladorEmbarcadoSimulado.Motor(11);
        motor.PWM_Minimo_Inicial = 42;
        var janela = Tela.Abrir("ApresentacaoConfiguracaoMotorPosicional");
        await janela.Esperar(0.3);
        Assert.Equal(42f, MinimoInicial(janela).ValorNumerico);

        janela.Digitar(MinimoInicial(janela), "55");
        janela.Clicar("Enviar");
        Assert.True(janela.Achar<DialogHost>().IsOpen);
        janela.Clicar(janela.Achar<Button>(b => b.Content as string == "OK"));
        await janela.Esperar(0.1);
        Assert.Equal(55, motor.PWM_Minimo_Inicial);
        Assert.False(janela.Achar<DialogHost>().IsOpen);

        // Section 1 of product 0 reads motor 12. So 31 appears after the switch, and the later 72
        // lands on motor 12 while motor 11 keeps 55.
        ControladorEmbarcadoSimulado.Motor(12).PWM_Minimo_Inicial = 31;
        await Escolher(janela, 0, 1);
        Assert.Equal(31f, MinimoInicial(janela).ValorNumerico);
        janela.Digitar(MinimoInicial(janela), "72");
        janela.Clicar("Enviar");
        janela.Clicar(janela.Achar<Button>(b => b.Content as string == "OK"));
        await janela.Esperar(0.1);
        Assert.Equal((55, 72), (motor.PWM_Minimo_Inicial, ControladorEmbarcadoSimulado.Motor(12).PWM_Minimo_Inicial));
        await Escolher(janela, 0, 0);
        Assert.Equal(55f, MinimoInicial(janela).ValorNumerico);

        // Voltar sem Enviar não grava no motor o que foi digitado.
        janela.Digitar(MinimoInicial(janela), "60");
        janela.Clicar("Voltar");
        await janela.Esperar(0.1);
        Assert.Equal(["ApresentacaoMotorPosicionalAtuador", "Voltar"], Navegacao.Historico.TakeLast(2));

        var reaberta = Tela.Abrir("ApresentacaoConfiguracaoMotorPosicional");
        await reaberta.Esperar(0.3);
        // The reopened screen reads the motor again, so it shows 55 and not the discarded 60.
        Assert.Equal(55f, MinimoInicial(reaberta).ValorNumerico);
    }

    [AvaloniaFact]
    public async Task MotorSemComunicacaoMostraAFalha()
    {
        var controlador = Hospedeiro.CriarControlador();
        // Set before opening, so the very first read fails and the screen starts in the
        // disconnected state.
        ControladorEmbarcadoSimulado.Motor(11).SemComunicacao = true;
        var janela = Tela.Abrir("ApresentacaoConfiguracaoMotorPosicional", controlador);
        await janela.Esperar(0.3);
        Assert.NotNull(janela.Achar<TextBlock>(t => t.Text == "Eletrônica Desconectada"));

        janela.Clicar("Enviar");
        janela.Clicar(janela.Achar<Button>(b => b.Content as string == "OK"));
        await janela.Esperar(0.1);
        Assert.NotNull(janela.Achar<TextBlock>(t => t.Text == "Falha ao validar o comando!"));
        // Communication is restored before the error is dismissed, so the later section reads and
        // other tests see a responding motor 11.
        ControladorEmbarcadoSimulado.Motor(11).SemComunicacao = false;
        janela.Clicar(janela.Achar<Button>(b => b.Content as string == "OK"));

        // Escolher uma seção lê o seu motor: a seção 2 responde, a 3 do KCl não; o Salvar nela mostra a falha, não "Sucesso".
        await Escolher(janela, 0, 1);
        Assert.False(Desconectada(janela));
        await Escolher(janela, 2, 2);
        Assert.True(Desconectada(janela));
        // Salvar shows the failure at once, without the OK step that Enviar needed.
        janela.Clicar("Salvar");
        Assert.NotNull(janela.Achar<TextBlock>(t => t.Text == "Falha ao validar o comando!"));
    }

    [AvaloniaFact]
    public void AvancadoSalvaEZeraCaixaVazia()
    {
        var controlador = Hospedeiro.CriarControlador();
        // The same controller must be passed to the reopened screen, because these values are
        // saved into controlador.MotorPosicionalAvancado and not into a simulated motor.
        var janela = Tela.Abrir("ApresentacaoConfiguracaoMotorPosicionalAvancado", controlador);
        var zonaMorta = janela.Achar<FloatNumericNullTextBox>();
        var maximo = janela.Achar<IntegerNumericNullTextBox>();
        janela.Digitar(maximo, "");
        janela.Digitar(zonaMorta, "2.5");
        // An emptied integer box reads back as 0, and that 0 is what Salvar stores.
        Assert.Equal(0, maximo.ValorNumerico);

        janela.Clicar("Salvar");
        Assert.True(janela.Achar<DialogHost>().IsOpen);
        Assert.Equal(2.5f, controlador.MotorPosicionalAvancado.ZonaMorta);
        Assert.Equal(0, controlador.MotorPosicionalAvancado.Maximo);
        janela.Clicar("Fechar");
        Assert.Equal("Voltar", Navegacao.Historico.Last());

        var reaberta = Tela.Abrir("ApresentacaoConfiguracaoMotorPosicionalAvancado", controlador);
        Assert.Equal(2.5f, reaberta.Achar<FloatNumericNullTextBox>().ValorNumerico);
    }

    [Fact]
    public void ProtocoloIdaEVoltaComOControladorSimulado()
    {
        var ethernet = new SerializacaoEthernet();
        var f015 = new MensagemMensagensMotorEnvioF015AtualizarConfigMotorPorIdModulo { TipoCrc = 7 };
        f015.CorpoOtimizado.Motorid = 23;
        f015.CorpoOtimizado.PWM_Minimo_Inicial = 300;
        var resposta = ethernet.DesserializarResponsaveis<Solribex.Maquina.Cadastro.ServicoAplicacao.ComunicacaoController.ValidacaoFramesReceive.ResponseComandoMotor>(
            ControladorEmbarcadoSimuladoProtocolo.Responder(ethernet.Serializar(f015)));
        // The reply to F015 is only checked for being a valid command response. The stored value
        // is checked through the F013 query below.
        Assert.True(ethernet.IsValidMensagemResponse(resposta));

        var f013 = new MensagemMensagensMotorEnvioF013ConsultarConfigMotorPorIdModulo { TipoCrc = 7 };
        f013.CorpoOtimizado.Motorid = 23;
        // F013 queries motor 23, and the reply deserializes as an F014 carrying the 300 stored by
        // F015. So the simulated responder keeps state between frames.
        var f014 = new Serializacao().DesserializarMensagem(null, ControladorEmbarcadoSimuladoProtocolo.Responder(ethernet.Serializar(f013)));
        Assert.IsType<MensagemMensagensMotorRecebimentoF014RetornoConsultarConfigMotorPorIdModulo>(f014);
        Assert.Equal((23, (ushort)300), (f014.CorpoOtimizado.Motorid, f014.CorpoOtimizado.PWM_Minimo_Inicial));

        var corrompido = ethernet.Serializar(f015);
        // Flipping the lowest bit of a single byte is enough for the deserializer to return null
        // and for the responder to answer with no bytes.
        corrompido[6] ^= 0x01;
        Assert.Null(new Serializacao().DesserializarMensagem(null, corrompido));
        Assert.Empty(ControladorEmbarcadoSimuladoProtocolo.Responder(corrompido));
    }
}
