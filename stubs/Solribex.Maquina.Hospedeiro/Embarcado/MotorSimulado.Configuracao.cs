// Stand-in do controlador embarcado (um dispositivo): a configuração guardada em cada motor simulado e as respostas
// do controlador às mensagens do motor: F013 -> F014 com o PWM guardado; F015 -> guarda o PWM e responde F014 com ele.
// Um motor sem comunicação, ou um quadro inválido (CRC), não tem resposta.
using Bib.Comunicacao.ProtocoloFertil.MensagemEventoChanged;
using Solribex.Maquina.Embarcado.Componentes.Mensagens.Mensagens.MensagensMotor;

namespace Solribex.Maquina.Embarcado;

public partial class MotorSimulado
{
    /// <summary>PWM mínimo inicial guardado no motor.</summary>
    public ushort PWM_Minimo_Inicial { get; set; } = 30;
}

public static class ControladorEmbarcadoSimuladoProtocolo
{
    private static readonly object Trava = new();

    public static byte[] Responder(byte[] quadro)
    {
        var recebida = new Serializacao().DesserializarMensagem(null, quadro);
        if (recebida is not (MensagemMensagensMotorEnvioF013ConsultarConfigMotorPorIdModulo or MensagemMensagensMotorEnvioF015AtualizarConfigMotorPorIdModulo))
            return [];
        lock (Trava)
        {
            var motor = ControladorEmbarcadoSimulado.Motor(recebida.CorpoOtimizado.Motorid);
            if (motor.SemComunicacao)
                return [];
            if (recebida is MensagemMensagensMotorEnvioF015AtualizarConfigMotorPorIdModulo)
                motor.PWM_Minimo_Inicial = recebida.CorpoOtimizado.PWM_Minimo_Inicial;
            var resposta = new MensagemMensagensMotorRecebimentoF014RetornoConsultarConfigMotorPorIdModulo { TipoCrc = recebida.TipoCrc };
            resposta.CorpoOtimizado.Motorid = motor.Id;
            resposta.CorpoOtimizado.PWM_Minimo_Inicial = motor.PWM_Minimo_Inicial;
            return Signal.GerarBytes(resposta.CorpoHeader.VComponentesBase);
        }
    }
}
