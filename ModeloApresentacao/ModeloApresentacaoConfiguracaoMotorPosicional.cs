using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Bib.Comunicacao.ProtocoloFertil.MensagemEventoChanged;
using Solribex.Apresentacao.Avalonia.Telas;
using Solribex.Infraestrutura.Dependency.ContainerIOC;
using Solribex.Maquina.Apresentacao;
using Solribex.Maquina.Cadastro.ModeloAplicacao.TelaConfigServico.ValidacoesCriticas;
using Solribex.Maquina.Cadastro.ServicoAplicacao.ComunicacaoController.ValidacaoFramesReceive;
using Solribex.Maquina.Cadastro.ServicoAplicacao.DominioControlador.ModuloFertil.TiposControlador;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao.Base;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao.Cadastro;
using Solribex.Maquina.Embarcado.Componentes.Comandos.ComandosMotor;
using Solribex.Maquina.Embarcado.Componentes.Mensagens.Mensagens.MensagensMotor;

namespace Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao;

/// <summary>Tela do motor elétrico posicional: os ganhos, os pulsos por volta e o PWM mínimo inicial do motor de uma seção.</summary>
public class ModeloApresentacaoConfiguracaoMotorPosicional : ModeloBase
{
    private readonly ModeloControladorFertil _controlador;

    /// <summary>O modelo do controlador que o terminal indicou (a entrada registrada no contêiner).</summary>
    public ModeloApresentacaoConfiguracaoMotorPosicional()
        : this(ContainerIOCCliente.ContainerService.GetService<IdentidadeTipoControladorFertil>()!)
    {
    }

    public ModeloApresentacaoConfiguracaoMotorPosicional(IdentidadeTipoControladorFertil identidade)
    {
        _controlador = ModeloControladorFertil.Obter(identidade);
        // ConfiguracaoMotor must exist before Produto is set. Choosing the section writes the
        // gains into it.
        ConfiguracaoMotor = new ConfiguracaoMotor(this);
        ConexaoAmigavel = new ConexaoAmigavel();
        TelaPai = ContainerIOCCliente.ContainerService.GetService<TelaPai>();
        TelaInicializacao = ContainerIOCCliente.ContainerService.GetService<TelaInicializacao>();
        CentralAssociado = ContainerIOCCliente.ContainerService.GetService<CentralAssociado>();
        // Produto is set before the commands exist. Setting the gains runs AtualizarPodeSalvar,
        // which is why it uses `?.` on the commands.
        Produto = Produtos.FirstOrDefault();
        SalvarCommand = new Comando(Salvar, () => PodeSalvar);
        // The action is empty. This command only drives whether the button is enabled.
        EnviarCommand = new Comando(() => { }, () => ConfiguracaoMotor.MinimoInicial is not null);
        VoltarCommand = ComandoVoltar = new Comando(Navegacao.Voltar);
    }

    public IReadOnlyList<ProdutoFertil> Produtos => _controlador.Produtos;

    private ProdutoFertil? _produto;
    public ProdutoFertil? Produto
    {
        get => _produto;
        set
        {
            if (!Definir(ref _produto, value))
                return;
            // Eixos is the product's own section collection, not a copy.
            Eixos = value?.Secoes;
            Eixo = Eixos?.FirstOrDefault();
        }
    }

    private ObservableCollection<SecaoFertil>? _eixos;
    public ObservableCollection<SecaoFertil>? Eixos { get => _eixos; private set => Definir(ref _eixos, value); }

    /// <summary>A seção escolhida: o seu motor é o módulo configurado.</summary>
    private SecaoFertil? _eixo;
    public SecaoFertil? Eixo
    {
        get => _eixo;
        set
        {
            // A null section keeps the previous module, gains and pulses.
            if (!Definir(ref _eixo, value) || value is null)
                return;
            ModuloControlador = new ModuloControlador(value.IdMotor);
            Ganhos = value.GanhosMotorPosicional;
            RotacoesPulsos = value.PulsosPorVoltaPosicional;
        }
    }

    public GanhosMotor Ganhos
    {
        get => new(ConfiguracaoMotor.Proporcional, ConfiguracaoMotor.IntegralR, ConfiguracaoMotor.IntegralF, ConfiguracaoMotor.DerivaR, ConfiguracaoMotor.DerivaF);
        // Each of the five assignments goes through Alterar. Setting the gains can re-evaluate
        // PodeSalvar up to five times.
        set => (ConfiguracaoMotor.Proporcional, ConfiguracaoMotor.IntegralR, ConfiguracaoMotor.IntegralF, ConfiguracaoMotor.DerivaR, ConfiguracaoMotor.DerivaF) =
            (value.Proporcional, value.IntegralR, value.IntegralF, value.DerivaR, value.DerivaF);
    }

    public float? RotacoesPulsos { get => ConfiguracaoMotor.PulsosVolta; set => ConfiguracaoMotor.PulsosVolta = value; }

    /// <summary>PWM mínimo inicial do motor (o que o controlador guarda); na tela, <see cref="ConfiguracaoMotor.MinimoInicial"/>.</summary>
    private ushort _pwmMinimoInicial;
    public ushort PWM_Minimo_Inicial
    {
        get => _pwmMinimoInicial;
        set
        {
            // Only a real change refreshes MinimoInicial. That plus the check in
            // AtualizarMinimoInicial stops the two from feeding each other.
            if (Definir(ref _pwmMinimoInicial, value))
                ConfiguracaoMotor.AtualizarMinimoInicial();
        }
    }

    public ConfiguracaoMotor ConfiguracaoMotor { get; }

    /// <summary>
    /// The module id is 0 until a section is chosen.
    /// </summary>
    private ModuloControlador _moduloControlador = new(0);
    public ModuloControlador ModuloControlador { get => _moduloControlador; set => Definir(ref _moduloControlador, value); }

    public ConexaoAmigavel ConexaoAmigavel { get; set; }

    public TelaPai? TelaPai { get; set; }

    public TelaInicializacao? TelaInicializacao { get; set; }

    public CentralAssociado? CentralAssociado { get; set; }

    /// <summary>A última mensagem enviada ao motor e o que voltou dela.</summary>
    private ModeloApresentacaoMensagemEnvioF015AtualizarConfigMotorPorIdModulo? _mensagemSaida;
    public ModeloApresentacaoMensagemEnvioF015AtualizarConfigMotorPorIdModulo? MensagemSaida { get => _mensagemSaida; set => Definir(ref _mensagemSaida, value); }

    /// <summary>Todos os valores estão preenchidos.</summary>
    public bool PodeSalvar => Eixo is not null && ConfiguracaoMotor.Preenchida;

    public Comando SalvarCommand { get; }

    /// <summary>Enviar: só habilita o botão com o mínimo inicial preenchido; o envio com confirmação é o clique da tela (OnClickEnviar).</summary>
    public Comando EnviarCommand { get; }

    public Comando VoltarCommand { get; }

    public Comando ComandoVoltar { get; }

    public ICommand? ShowPopupSalvar { get; set; }

    /// <summary>Mostra a falha do envio (a tela a liga ao seu popup, como no Enviar).</summary>
    public System.Action? ShowPopupFalha { get; set; }

    internal void AtualizarPodeSalvar()
    {
        Notificar(nameof(PodeSalvar));
        SalvarCommand?.AtualizarPodeExecutar();
        EnviarCommand?.AtualizarPodeExecutar();
    }

    /// <summary>Grava a configuração na seção, envia o PWM ao motor (F015) e mostra o aviso de salvo, ou a falha se o motor não responde.</summary>
    private void Salvar()
    {
        // Eixo is non-null here only because SalvarCommand runs when PodeSalvar is true.
        Eixo!.GanhosMotorPosicional = Ganhos;
        Eixo.PulsosPorVoltaPosicional = RotacoesPulsos;
        // The section is stored before the motor is contacted. A failed send leaves this local
        // save in place.
        _controlador.Salvar();

        var mensagem = new MensagemMensagensMotorEnvioF015AtualizarConfigMotorPorIdModulo { TipoCrc = 7 };
        mensagem.CorpoOtimizado.Motorid = ModuloControlador.Id;
        mensagem.CorpoOtimizado.PWM_Minimo_Inicial = PWM_Minimo_Inicial;
        var serializacao = ContainerIOCCliente.ContainerService.GetService<SerializacaoEthernet>()!;
        var resposta = serializacao.DesserializarResponsaveis<ResponseComandoMotor>(
            new ClienteComando().ComandoBytesRetorno(ConexaoAmigavel.ModeloConexaoAmigavelBase, ConexaoAmigavel, serializacao.Serializar(mensagem)));
        // On an invalid response the stored motor parameters are not updated and no "saved" notice
        // appears.
        if (!serializacao.IsValidMensagemResponse(resposta))
        {
            ShowPopupFalha?.Invoke();
            return;
        }
        // The sent message is kept per motor id only after a valid response.
        ControladorFertilParametros.ComandosMotor.SalvarMensagemParametrosEconfiguracaoMotorFertilPorId(mensagem.CorpoOtimizado.Motorid, mensagem);
        ShowPopupSalvar?.Execute(null);
    }
}

/// <summary>Os parâmetros do motor na tela; o mínimo inicial é o PWM mínimo inicial do modelo.</summary>
public class ConfiguracaoMotor : ModeloBase
{
    private readonly ModeloApresentacaoConfiguracaoMotorPosicional _modelo;

    public ConfiguracaoMotor(ModeloApresentacaoConfiguracaoMotorPosicional modelo) => _modelo = modelo;

    /// <summary>
    /// The initializer applies only to _minimoInicial. The six others start null, so Preenchida is
    /// false until all are entered.
    /// </summary>
    private float? _proporcional, _integralR, _integralF, _derivaR, _derivaF, _pulsosVolta, _minimoInicial = 0;
    public float? Proporcional { get => _proporcional; set => Alterar(ref _proporcional, value); }
    public float? IntegralR { get => _integralR; set => Alterar(ref _integralR, value); }
    public float? IntegralF { get => _integralF; set => Alterar(ref _integralF, value); }
    public float? DerivaR { get => _derivaR; set => Alterar(ref _derivaR, value); }
    public float? DerivaF { get => _derivaF; set => Alterar(ref _derivaF, value); }
    public float? PulsosVolta { get => _pulsosVolta; set => Alterar(ref _pulsosVolta, value); }

    public float? MinimoInicial
    {
        get => _minimoInicial;
        set
        {
            if (Alterar(ref _minimoInicial, value))
                _modelo.PWM_Minimo_Inicial = (ushort)System.Math.Clamp(value ?? 0, 0, ushort.MaxValue);
        }
    }

    /// <summary>
    /// All seven values must be non-null. A zero counts as filled.
    /// </summary>
    internal bool Preenchida => new[] { Proporcional, IntegralR, IntegralF, DerivaR, DerivaF, PulsosVolta, MinimoInicial }.All(v => v is not null);

    /// <summary>O PWM do modelo mudou (lido do motor ou restaurado): a tela mostra o novo valor.</summary>
    internal void AtualizarMinimoInicial()
    {
        // Both sides compare as ushort. A typed 12.7 against a PWM of 12 is left as typed, and the
        // setters do not loop.
        if ((ushort)(_minimoInicial ?? 0) != _modelo.PWM_Minimo_Inicial)
            Alterar(ref _minimoInicial, _modelo.PWM_Minimo_Inicial, nameof(MinimoInicial));
    }

    /// <summary>
    /// CallerMemberName supplies the calling property's name for the change notification.
    /// </summary>
    private bool Alterar(ref float? campo, float? valor, [System.Runtime.CompilerServices.CallerMemberName] string? propriedade = null)
    {
        if (!Definir(ref campo, valor, propriedade))
            return false;
        _modelo.AtualizarPodeSalvar();
        return true;
    }
}

/// <summary>A mensagem F015 enviada ao motor: o JSON dos campos, os bytes, e o que se leu de volta.</summary>
public class ModeloApresentacaoMensagemEnvioF015AtualizarConfigMotorPorIdModulo : ModeloBase
{
    public string CorpoMensagem { get; set; } = "";
    public string PayloadCrc16Bytes { get; set; } = "";
    public string PayloadCrc16BytesOtimizado { get; set; } = "";
    public string MensagemDesserializada { get; set; } = "";
    public ProdutoFertil? Produto { get; set; }
    public SecaoFertil? Eixo { get; set; }
    public GanhosMotor? Ganhos { get; set; }
    public float? RotacoesPulsos { get; set; }
    public ushort PWM_Minimo_Inicial { get; set; }

    /// <summary>A troca com o motor falhou (a tela marca a falha com "⚠").</summary>
    public bool FalhaNaComunicacao => MensagemDesserializada.StartsWith('⚠');
}
