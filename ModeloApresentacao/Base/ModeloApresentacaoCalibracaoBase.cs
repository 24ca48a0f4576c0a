using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;
using Solribex.Maquina.Apresentacao;
using Solribex.Maquina.Apresentacao.ModeloApresentacao.Indicacoes;
using Solribex.Maquina.Cadastro.ServicoAplicacao.DominioControlador.ModuloFertil.TiposControlador;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao.Cadastro;
using Solribex.Maquina.Embarcado;

namespace Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao.Base;

/// <summary>
/// Calibração por coletas (motor hidráulico ou posicional): cada coleta gira o motor do produto os giros do teste
/// no RPM do teste e anota o peso coletado; Salvar grava no produto a calibração (kg por volta) das coletas.
/// </summary>
public abstract class ModeloApresentacaoCalibracaoBase : ModeloBase
{
    private readonly ModeloControladorFertil _controlador;
    private MotorSimulado? _motor;
    private double _voltasIniciais;
    private double _pesoInicial;

    protected ModeloApresentacaoCalibracaoBase(IdentidadeTipoControladorFertil identidade) : this(ModeloControladorFertil.Obter(identidade)) { }

    protected ModeloApresentacaoCalibracaoBase(ModeloControladorFertil controlador)
    {
        _controlador = controlador;
        Produto = ProdutoAtivo(controlador);
        ComandoIniciarTesteFertilPeso = new Comando(Iniciar, () => !TesteEmAndamento);
        ComandoPararTesteFertilPeso = new Comando(Parar, () => TesteEmAndamento);
        ComandoSalvarNovaCalibracao = new Comando(Salvar, () => PodeSalvar);
        ComandoLimpar = new Comando(Limpar, () => !TesteEmAndamento);
        VoltarCommand = new Comando(Navegacao.Voltar);
        Amostras.CollectionChanged += (_, _) => AtualizarComandos();
    }

    /// <summary>O produto em calibração é o ativo no terminal; sem nenhum ativo, o primeiro.</summary>
    public static ProdutoFertil ProdutoAtivo(ModeloControladorFertil controlador) =>
        controlador.Produtos[Math.Max(Terminal.Descarregada().CalibracaoCialde.Ativo, 0)];

    public ProdutoFertil Produto { get; }

    /// <summary>As coletas deste teste.</summary>
    public ObservableCollection<AmostraCalibracao> Amostras { get; } = new();

    private bool _testeEmAndamento;
    public bool TesteEmAndamento
    {
        get => _testeEmAndamento;
        set { if (Definir(ref _testeEmAndamento, value)) AtualizarComandos(); }
    }

    public bool PodeSalvar => Amostras.Count > 0 && !TesteEmAndamento;

    public Comando ComandoIniciarTesteFertilPeso { get; }

    public Comando ComandoPararTesteFertilPeso { get; }

    public Comando ComandoSalvarNovaCalibracao { get; }

    public Comando ComandoLimpar { get; }

    public Comando VoltarCommand { get; }

    /// <summary>Abre o popup "coleta finalizada" (a tela o entrega).</summary>
    public ICommand? ShowPopupColetaFinalizada { get; set; }

    protected virtual void Iniciar()
    {
        _motor = ControladorEmbarcadoSimulado.Motor(Produto.IdMotor);
        _voltasIniciais = _motor.Voltas;
        _pesoInicial = _motor.PesoColetado;
        TesteEmAndamento = true;
        _motor.PropertyChanged += Motor_PropertyChanged;
        _motor.Girar(Produto.RpmNoTesteDoMotor, Produto.GirosNoTesteDoMotor);
    }

    private void Motor_PropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName != nameof(MotorSimulado.Voltas))
            return;
        Girou(_motor!.Voltas - _voltasIniciais);
        if (_motor.Girando)
            return;
        // O motor deu os giros do teste e parou: é uma coleta.
        var voltas = (float)(_motor.Voltas - _voltasIniciais);
        var peso = MathF.Round((float)(_motor.PesoColetado - _pesoInicial), 3);
        Desligar();
        Amostras.Add(new AmostraCalibracao(Amostras.Count + 1, peso, voltas));
        ShowPopupColetaFinalizada?.Execute(null);
    }

    /// <summary>O motor girou: <paramref name="voltas"/> dadas nesta coleta.</summary>
    protected virtual void Girou(double voltas) { }

    /// <summary>Interrompe a coleta: o que caiu não conta.</summary>
    private void Parar()
    {
        _motor!.Parar();
        Desligar();
    }

    private void Desligar()
    {
        _motor!.PropertyChanged -= Motor_PropertyChanged;
        TesteEmAndamento = false;
    }

    /// <summary>Novo teste: apaga as coletas.</summary>
    protected virtual void Limpar() => Amostras.Clear();

    private void Salvar()
    {
        Produto.GravarCalibracao(Amostras);
        _controlador.Salvar();
    }

    private void AtualizarComandos()
    {
        Notificar(nameof(PodeSalvar));
        ComandoIniciarTesteFertilPeso.AtualizarPodeExecutar();
        ComandoPararTesteFertilPeso.AtualizarPodeExecutar();
        ComandoSalvarNovaCalibracao.AtualizarPodeExecutar();
        ComandoLimpar.AtualizarPodeExecutar();
    }
}
