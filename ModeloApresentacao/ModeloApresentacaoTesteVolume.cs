/*
 * Runs a volume test on a simulated motor. The chosen product and section pick the motor, and
 * IniciarTeste turns it at the product's test RPM for the number of turns that deliver the desired
 * weight at the product's kg-per-turn calibration. Choosing a product resets and reselects the
 * section, and each section change goes through TrocarMotor, which moves the PropertyChanged
 * subscription to the new motor. MotorMudou then keeps RPM, progress and the finished state in
 * step with that motor's events.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;
using Solribex.Maquina.Apresentacao;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao.Base;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao.Cadastro;
using Solribex.Maquina.Embarcado;

namespace Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao;

/// <summary>
/// Tela "Teste de volume": gira o motor da seção escolhida a <see cref="RpmCalibracao"/> pelas voltas que, segundo a
/// calibração do produto, entregam o <see cref="PesoDesejado"/>; a barra segue as voltas dadas.
/// </summary>
public class ModeloApresentacaoTesteVolume : ModeloBase
{
    private readonly ModeloControladorFertil _controlador;
    private MotorSimulado? _motor;
    /// <summary>
    /// The motor's turn count when the test started; progress is measured from it.
    /// </summary>
    private double _voltasIniciais;

    public ModeloApresentacaoTesteVolume(ModeloControladorFertil controlador)
    {
        _controlador = controlador;
        VoltarCommand = new Comando(Navegacao.Voltar);
        // Going from -1 to 0 starts the selection chain, so a motor is picked as soon as the
        // screen is built. With no products, both selections read null and no motor is attached.
        IndiceProdutoSelecionado = 0;
    }

    public IReadOnlyList<ProdutoFertil> Produtos => _controlador.Produtos;

    private int _indiceProdutoSelecionado = -1;
    public int IndiceProdutoSelecionado
    {
        get => _indiceProdutoSelecionado;
        set
        {
            if (!Definir(ref _indiceProdutoSelecionado, value))
                return;
            Notificar(nameof(ProdutoSelecionado));
            // This is written to the field without notice so that the next assignment always
            // counts as a change and reaches TrocarMotor, even when the section index was already
            // 0.
            _indiceSecaoSelecionada = -1;
            Notificar(nameof(Secoes));
            IndiceSecaoSelecionada = 0;
        }
    }

    public ProdutoFertil? ProdutoSelecionado
    {
        get => IndiceProdutoSelecionado >= 0 && IndiceProdutoSelecionado < Produtos.Count ? Produtos[IndiceProdutoSelecionado] : null;
        // A product that is not in the list gives index -1, which reads back as null.
        set { if (value is not null) IndiceProdutoSelecionado = _controlador.Produtos.IndexOf(value); }
    }

    public IReadOnlyList<SecaoFertil> Secoes => ProdutoSelecionado?.Secoes ?? (IReadOnlyList<SecaoFertil>)Array.Empty<SecaoFertil>();

    private int _indiceSecaoSelecionada = -1;
    public int IndiceSecaoSelecionada
    {
        get => _indiceSecaoSelecionada;
        set
        {
            if (!Definir(ref _indiceSecaoSelecionada, value))
                return;
            Notificar(nameof(SecaoSelecionada));
            if (value >= 0)
                TrocarMotor();
        }
    }

    public SecaoFertil? SecaoSelecionada
    {
        get => IndiceSecaoSelecionada >= 0 && IndiceSecaoSelecionada < Secoes.Count ? Secoes[IndiceSecaoSelecionada] : null;
        set { if (value is not null && ProdutoSelecionado is { } produto) IndiceSecaoSelecionada = produto.Secoes.IndexOf(value); }
    }

    /// <summary>O RPM do motor da seção, ao vivo.</summary>
    public float RpmAtual => _motor?.Rpm ?? 0;

    /// <summary>O RPM do teste do motor do produto.</summary>
    public uint RpmCalibracao => ProdutoSelecionado?.RpmNoTesteDoMotor ?? 0;

    /// <summary>A calibração do produto, em kg por volta.</summary>
    public float PesoCalibracaoAtual => ProdutoSelecionado?.Calibracao ?? 0;

    public bool SemCalibrar => PesoCalibracaoAtual <= 0;

    /// <summary>O peso a entregar no teste, em kg.</summary>
    private float? _pesoDesejado;
    public float? PesoDesejado
    {
        get => _pesoDesejado;
        set
        {
            if (!Definir(ref _pesoDesejado, value))
                return;
            // TempoEstimado follows the weight. For example, 10 kg at 0.5 kg per turn and 60 RPM
            // gives 10 / 0.5 = 20 turns, which is 20 / 60 min, so 20 s.
            Notificar(nameof(TempoEstimado));
            Notificar(nameof(Ocupado));
        }
    }

    /// <summary>Segundos para entregar o peso desejado a <see cref="RpmCalibracao"/> com a calibração atual.</summary>
    public double TempoEstimado =>
        SemCalibrar || RpmCalibracao == 0 ? 0 : (PesoDesejado ?? 0) / PesoCalibracaoAtual / RpmCalibracao * 60.0;

    /// <summary>Voltas dadas no teste.</summary>
    private double _progresso;
    public double Progresso { get => _progresso; private set => Definir(ref _progresso, value); }

    /// <summary>Voltas que entregam o peso desejado.</summary>
    private double _progressoMaximo = 1;
    public double ProgressoMaximo { get => _progressoMaximo; private set => Definir(ref _progressoMaximo, value); }

    private bool _emAndamento;
    public bool EmAndamento { get => _emAndamento; private set => Definir(ref _emAndamento, value); }

    private bool _finalizado;
    public bool Finalizado { get => _finalizado; private set => Definir(ref _finalizado, value); }

    /// <summary>Não dá para iniciar: sem calibração, sem peso a entregar, ou o motor ainda gira.</summary>
    public bool Ocupado => TempoEstimado <= 0 || (_motor?.Girando ?? true);

    public Comando VoltarCommand { get; }

    /// <summary>Abre o popup de teste finalizado (a tela o entrega).</summary>
    public ICommand? ShowPopupFinalizado { get; set; }

    public void IniciarTeste()
    {
        // Ocupado already treats a missing motor as still turning; the null check is repeated so
        // that _motor is known to be non-null below.
        if (Ocupado || _motor is null)
            return;
        _voltasIniciais = _motor.Voltas;
        // This is the same turn target TempoEstimado uses, e.g. 10 kg / 0.5 kg per turn = 20.
        ProgressoMaximo = (PesoDesejado ?? 0) / PesoCalibracaoAtual;
        Progresso = 0;
        Finalizado = false;
        EmAndamento = true;
        _motor.Girar(RpmCalibracao, ProgressoMaximo);
    }

    public void PararTeste()
    {
        _motor?.Parar();
        // Finalizado stays false and MotorMudou stops tracking turns, so a stopped test shows no
        // finished popup.
        EmAndamento = false;
    }

    private void TrocarMotor()
    {
        // A running test is stopped on the old motor before that motor is detached.
        if (EmAndamento)
            PararTeste();
        // Unsubscribing keeps the old motor's events from moving this screen's progress.
        if (_motor is not null)
            _motor.PropertyChanged -= MotorMudou;
        // Without a section, the product's own motor id is used. With neither, there is no motor
        // and the screen stays Ocupado.
        var id = SecaoSelecionada?.IdMotor ?? ProdutoSelecionado?.IdMotor;
        _motor = id is int motor ? ControladorEmbarcadoSimulado.Motor(motor) : null;
        if (_motor is not null)
            _motor.PropertyChanged += MotorMudou;
        Progresso = 0;
        Finalizado = false;
        // Every value derived from the product or the motor is refreshed for the new choice.
        foreach (var propriedade in new[] { nameof(RpmAtual), nameof(RpmCalibracao), nameof(PesoCalibracaoAtual), nameof(SemCalibrar), nameof(TempoEstimado), nameof(Ocupado) })
            Notificar(propriedade);
    }

    private void MotorMudou(object? sender, PropertyChangedEventArgs e)
    {
        // Ocupado is refreshed with each RPM change, since it reads the motor's Girando.
        if (e.PropertyName == nameof(MotorSimulado.Rpm))
        {
            Notificar(nameof(RpmAtual));
            Notificar(nameof(Ocupado));
        }
        // Turn counts matter only while a test is running.
        if (!EmAndamento || e.PropertyName != nameof(MotorSimulado.Voltas))
            return;
        Progresso = _motor!.Voltas - _voltasIniciais;
        // The test ends on the first turn update that finds the motor stopped, and that update's
        // progress is the final one.
        if (_motor.Girando)
            return;
        EmAndamento = false;
        Finalizado = true;
        ShowPopupFinalizado?.Execute(null);
    }
}
