/*
 * Runs a timed maximum-RPM test on one motor section and lets the user keep or discard the peak it
 * measured. Iniciar subscribes AoGirarMotor to the section motor's PropertyChanged and drives the
 * motor at full power. Each Rpm change updates the current RPM, the peak and the progress taken
 * from the stopwatch, and ends the test once DuracaoTeste has passed. A completed test leaves a
 * result that locks product and section selection until Salvar writes the peak into the stored
 * section and saves the controller, or Cancelar restores the stored value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using Solribex.Maquina.Apresentacao;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao.Base;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao.Cadastro;
using Solribex.Maquina.Embarcado;

namespace Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao;

/// <summary>
/// Teste de RPM máximo: gira o motor da seção escolhida em potência máxima durante <see cref="DuracaoTeste"/>,
/// acompanha o RPM e guarda o maior; Salvar grava esse máximo na seção do produto.
/// </summary>
public class ModeloApresentacaoTesteRpmMaximo : ModeloBase
{
    public static readonly TimeSpan DuracaoTeste = TimeSpan.FromSeconds(3);

    private readonly ModeloControladorFertil _controlador;
    private readonly Stopwatch _cronometro = new();
    private SecaoTesteRpmMaximo? _secaoEmTeste;

    public ModeloApresentacaoTesteRpmMaximo(ModeloControladorFertil controlador)
    {
        _controlador = controlador;
        Produtos = controlador.Produtos.Select(p => new ProdutoTesteRpmMaximo(p)).ToList();
        _produtoSelecionado = Produtos.FirstOrDefault();
        _secaoSelecionada = _produtoSelecionado?.Secoes.FirstOrDefault();
        // Starting is allowed only when no test is running and the selected section's motor is
        // communicating. The setters for SecaoSelecionada, TesteEmAndamento and PossuiResultado
        // re-evaluate this through AtualizarPodeExecutar.
        IniciarCommand = new Comando(Iniciar, () => !TesteEmAndamento && SecaoSelecionada is { SemComunicacao: false });
        PararCommand = new Comando(() => Encerrar(concluido: false));
        SalvarCommand = new Comando(Salvar);
        CancelarCommand = new Comando(Cancelar);
        VoltarCommand = new Comando(Navegacao.Voltar);
    }

    public IReadOnlyList<ProdutoTesteRpmMaximo> Produtos { get; }

    private ProdutoTesteRpmMaximo? _produtoSelecionado;
    public ProdutoTesteRpmMaximo? ProdutoSelecionado
    {
        get => _produtoSelecionado;
        // Changing the product moves the section to the new product's first section, or to null if
        // it has none.
        set { if (Definir(ref _produtoSelecionado, value)) SecaoSelecionada = value?.Secoes.FirstOrDefault(); }
    }

    private SecaoTesteRpmMaximo? _secaoSelecionada;
    public SecaoTesteRpmMaximo? SecaoSelecionada
    {
        get => _secaoSelecionada;
        set { if (Definir(ref _secaoSelecionada, value)) IniciarCommand.AtualizarPodeExecutar(); }
    }

    private bool _testeEmAndamento;
    public bool TesteEmAndamento
    {
        get => _testeEmAndamento;
        private set { if (Definir(ref _testeEmAndamento, value)) AtualizarSelecao(); }
    }

    private bool _possuiResultado;
    public bool PossuiResultado
    {
        get => _possuiResultado;
        private set { if (Definir(ref _possuiResultado, value)) AtualizarSelecao(); }
    }

    /// <summary>Esperando o motor responder.</summary>
    private bool _carregando;
    public bool Carregando { get => _carregando; private set => Definir(ref _carregando, value); }

    /// <summary>Andamento do teste, de 0 a 100.</summary>
    private double _progresso;
    public double Progresso { get => _progresso; private set => Definir(ref _progresso, value); }

    /// <summary>Com um resultado a salvar ou cancelar, o produto e a seção ficam travados.</summary>
    public bool PodeSelecionarProduto => !TesteEmAndamento && !PossuiResultado;

    public bool PodeSelecionarSecao => PodeSelecionarProduto;

    public Comando IniciarCommand { get; }

    public Comando PararCommand { get; }

    public Comando SalvarCommand { get; }

    public Comando CancelarCommand { get; }

    public Comando VoltarCommand { get; }

    private void AtualizarSelecao()
    {
        Notificar(nameof(PodeSelecionarProduto));
        Notificar(nameof(PodeSelecionarSecao));
        IniciarCommand.AtualizarPodeExecutar();
    }

    private void Iniciar()
    {
        // Detaching from the previous section stops a motor still spinning down from an earlier
        // test from feeding readings into this one.
        if (_secaoEmTeste is not null)
            _secaoEmTeste.Motor.PropertyChanged -= AoGirarMotor;
        var secao = _secaoEmTeste = SecaoSelecionada!;
        // The peak starts from 0 so only this run's readings count. Descartar restores the stored
        // value if the run is stopped or cancelled.
        secao.RpmMaximo = 0;
        secao.TesteConcluido = false;
        Progresso = 0;
        PossuiResultado = false;
        Carregando = true;
        TesteEmAndamento = true;
        secao.Motor.PropertyChanged += AoGirarMotor;
        _cronometro.Restart();
        secao.Motor.Girar(float.MaxValue); // potência máxima
    }

    private void AoGirarMotor(object? sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName != nameof(MotorSimulado.Rpm) || _secaoEmTeste is not { } secao)
            return;
        secao.RpmAtual = secao.Motor.Rpm;
        // After Encerrar, the handler keeps mirroring RPM while the motor slows down. It
        // unsubscribes only when the reading reaches 0.
        if (!TesteEmAndamento)
        {
            if (secao.RpmAtual == 0)
                secao.Motor.PropertyChanged -= AoGirarMotor;
            return;
        }
        // The waiting state clears on the first non-zero reading.
        if (secao.RpmAtual > 0)
            Carregando = false;
        secao.RpmMaximo = Math.Max(secao.RpmMaximo, secao.RpmAtual);
        // Progress is the elapsed-to-duration ratio capped at 100; for example, 1.5 s / 3 s * 100
        // = 50. It advances only when an Rpm change arrives, so the test ends on the first reading
        // at or after 3 s.
        Progresso = Math.Min(100, _cronometro.Elapsed / DuracaoTeste * 100);
        if (Progresso >= 100)
            Encerrar(concluido: true);
    }

    private void Encerrar(bool concluido)
    {
        var secao = _secaoEmTeste!;
        secao.Motor.Parar();
        TesteEmAndamento = false;
        Carregando = false;
        secao.TesteConcluido = concluido;
        // Only a completed run leaves a result to save. A manual stop discards the partial peak at
        // once through Descartar.
        PossuiResultado = concluido;
        if (!concluido)
            Descartar(secao);
    }

    private void Salvar()
    {
        // The measured peak is copied into the stored section before the whole controller is
        // saved.
        _secaoEmTeste!.Secao.RpmMaximo = _secaoEmTeste.RpmMaximo;
        _controlador.Salvar();
        PossuiResultado = false;
        Progresso = 0;
    }

    private void Cancelar()
    {
        _secaoEmTeste!.TesteConcluido = false;
        Descartar(_secaoEmTeste);
        PossuiResultado = false;
    }

    private void Descartar(SecaoTesteRpmMaximo secao)
    {
        // The shown peak goes back to the stored value, so an unsaved measurement never reaches
        // the stored section.
        secao.RpmMaximo = secao.Secao.RpmMaximo;
        Progresso = 0;
    }
}

/// <summary>Um produto no teste de RPM máximo, com as suas seções.</summary>
public class ProdutoTesteRpmMaximo(ProdutoFertil produto)
{
    public string Nome => produto.Nome;

    /// <summary>
    /// The section wrappers are built once, when the product wrapper is constructed.
    /// </summary>
    public IReadOnlyList<SecaoTesteRpmMaximo> Secoes { get; } = produto.Secoes.Select(s => new SecaoTesteRpmMaximo(s)).ToList();
}

/// <summary>Uma seção no teste: o RPM atual do seu motor e o RPM máximo (o gravado, ou o medido até Salvar ou Cancelar).</summary>
public class SecaoTesteRpmMaximo : ModeloBase
{
    public SecaoTesteRpmMaximo(SecaoFertil secao)
    {
        Secao = secao;
        // The peak starts as the stored value, so the screen shows the saved maximum until a test
        // replaces it.
        _rpmMaximo = secao.RpmMaximo;
    }

    internal SecaoFertil Secao { get; }

    /// <summary>
    /// The motor is looked up by IdMotor from the simulated embedded controller on every access.
    /// </summary>
    internal MotorSimulado Motor => ControladorEmbarcadoSimulado.Motor(Secao.IdMotor);

    public string Nome => Secao.Nome;

    public bool SemComunicacao => Motor.SemComunicacao;

    private float _rpmAtual;
    public float RpmAtual { get => _rpmAtual; set => Definir(ref _rpmAtual, value); }

    private float _rpmMaximo;
    public float RpmMaximo { get => _rpmMaximo; set => Definir(ref _rpmMaximo, value); }

    private bool _testeConcluido;
    public bool TesteConcluido { get => _testeConcluido; set => Definir(ref _testeConcluido, value); }
}
