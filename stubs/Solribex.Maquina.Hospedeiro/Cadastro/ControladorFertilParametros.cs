// Stand-in do programa hospedeiro: os parâmetros do controlador fertil que o terminal guarda (em memória),
// aqui a última configuração (F015) aceita por cada motor.
using System.Collections.Concurrent;
using System.Collections.Generic;
using Solribex.Maquina.Embarcado.Componentes.Mensagens.Mensagens.MensagensMotor;

namespace Solribex.Maquina.Cadastro.ModeloAplicacao.TelaConfigServico.ValidacoesCriticas;

public static class ControladorFertilParametros
{
    public static ParametrosComandosMotor ComandosMotor { get; } = new();
}

public class ParametrosComandosMotor
{
    private readonly ConcurrentDictionary<int, MensagemMensagensMotorEnvioF015AtualizarConfigMotorPorIdModulo> _mensagens = new();

    public void SalvarMensagemParametrosEconfiguracaoMotorFertilPorId(int motorid, MensagemMensagensMotorEnvioF015AtualizarConfigMotorPorIdModulo mensagem) =>
        _mensagens[motorid] = mensagem;

    public MensagemMensagensMotorEnvioF015AtualizarConfigMotorPorIdModulo? ObterMensagemParametrosEconfiguracaoMotorFertilPorId(int motorid,
        MensagemMensagensMotorEnvioF015AtualizarConfigMotorPorIdModulo? modelo) => _mensagens.GetValueOrDefault(motorid);
}
