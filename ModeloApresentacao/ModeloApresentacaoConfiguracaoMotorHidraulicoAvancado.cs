using Solribex.Maquina.Apresentacao;
using Solribex.Maquina.Cadastro.ServicoAplicacao.DominioControlador.ModuloFertil.TiposControlador;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao.Base;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao.Cadastro;
using Solribex.Maquina.Embarcado;

namespace Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao;

/// <summary>
/// Tela "Motor hidráulico" avançada: todas as configurações do motor hidráulico de uma seção. Obter lê as do controlador
/// (a eletrônica), Alterar grava nele as da tela, Restaurar traz de volta as guardadas e Salvar as guarda.
/// </summary>
public class ModeloApresentacaoConfiguracaoMotorHidraulicoAvancado : ModeloApresentacaoConfiguracaoMotorHidraulico
{
    public ModeloApresentacaoConfiguracaoMotorHidraulicoAvancado(IdentidadeTipoControladorFertil identidade) : base(identidade)
    {
        CommandObterMotorHidraulico = new Comando(() => Edicao.Copiar(SecaoEscolhida!.MotorHidraulico), () => TemEletronica);
        CommandSetarConfiguracoesMotorHidraulico = new Comando(() => SecaoEscolhida!.MotorHidraulico.Copiar(Edicao), () => TemEletronica);
        CommandRestaurarRedefinicoes = new Comando(() => Edicao.Copiar(Guardada));
        CommandReiniciarEletronica = new Comando(ReiniciarEletronica);
    }

    public CalibracaoDitherMotor CalibracaoDitherMotor => Edicao.CalibracaoDitherMotor;

    /// <summary>O controlador responde pelo motor da seção escolhida.</summary>
    public bool TemEletronica => SecaoEscolhida is { } secao && !ControladorEmbarcadoSimulado.Motor(secao.IdMotor).SemComunicacao;

    public Comando CommandObterMotorHidraulico { get; }

    public Comando CommandSetarConfiguracoesMotorHidraulico { get; }

    public Comando CommandRestaurarRedefinicoes { get; }

    public Comando CommandReiniciarEletronica { get; }

    protected override void Carregar()
    {
        base.Carregar();
        Notificar(nameof(TemEletronica));
        CommandObterMotorHidraulico?.AtualizarPodeExecutar();
        CommandSetarConfiguracoesMotorHidraulico?.AtualizarPodeExecutar();
    }

    /// <summary>Reinicia a eletrônica, que volta às configurações guardadas, e sai da tela.</summary>
    private void ReiniciarEletronica()
    {
        SecaoEscolhida?.MotorHidraulico.Copiar(Guardada);
        Navegacao.Voltar();
    }
}
