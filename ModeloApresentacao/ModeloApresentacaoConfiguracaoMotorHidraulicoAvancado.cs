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
        CommandObterMotorHidraulico = new Comando(() => { Edicao.Copiar(SecaoEscolhida!.MotorHidraulico); TemEletronica = true; },
            () => SecaoEscolhida is not null && !SemComunicacao);
        CommandSetarConfiguracoesMotorHidraulico = new Comando(() => SecaoEscolhida!.MotorHidraulico.Copiar(Edicao), () => TemEletronica);
        CommandRestaurarRedefinicoes = new Comando(() => Edicao.Copiar(Guardada));
        CommandReiniciarEletronica = new Comando(ReiniciarEletronica);
    }

    public CalibracaoDitherMotor CalibracaoDitherMotor => Edicao.CalibracaoDitherMotor;

    private bool _temEletronica;
    /// <summary>Obter leu as configurações da eletrônica da seção escolhida (o motor responde): a seção fica presa
    /// enquanto elas são editadas, até Salvar ou Voltar.</summary>
    public bool TemEletronica
    {
        get => _temEletronica;
        private set { Definir(ref _temEletronica, value); CommandSetarConfiguracoesMotorHidraulico.AtualizarPodeExecutar(); }
    }

    /// <summary>O motor da seção escolhida não responde (a tela mostra "Eletrônica Desconectada").</summary>
    public bool SemComunicacao => SecaoEscolhida is { } secao && ControladorEmbarcadoSimulado.Motor(secao.IdMotor).SemComunicacao;

    public Comando CommandObterMotorHidraulico { get; }

    public Comando CommandSetarConfiguracoesMotorHidraulico { get; }

    public Comando CommandRestaurarRedefinicoes { get; }

    public Comando CommandReiniciarEletronica { get; }

    protected override void Carregar()
    {
        base.Carregar();
        Notificar(nameof(SemComunicacao));
        CommandObterMotorHidraulico?.AtualizarPodeExecutar();
    }

    protected override void Salvar()
    {
        base.Salvar();
        TemEletronica = false;
    }

    /// <summary>Reinicia a eletrônica, que volta às configurações guardadas, e sai da tela.</summary>
    private void ReiniciarEletronica()
    {
        SecaoEscolhida?.MotorHidraulico.Copiar(Guardada);
        TemEletronica = false;
        Navegacao.Voltar();
    }
}
