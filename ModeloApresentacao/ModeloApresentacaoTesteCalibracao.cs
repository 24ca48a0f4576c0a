using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao.Base;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao.Cadastro;
using Solribex.Maquina.Embarcado;

namespace Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao;

/// <summary>Teste de peso da calibração: o motor do produto gira as voltas do teste e cada coleta dá o peso caído.</summary>
public class ModeloApresentacaoTesteCalibracao : ModeloBase
{
    private readonly ModeloControladorFertil _controlador;
    private MotorSimulado? _motor;

    public ModeloApresentacaoTesteCalibracao(ModeloControladorFertil controlador)
    {
        _controlador = controlador;
        Produto = controlador.Produtos.First();
        Amostras.CollectionChanged += (_, _) => Notificar(nameof(PodeSalvar));
        ComandoIniciarTesteFertilPeso = new Comando(Iniciar);
        ComandoPararTesteFertilPeso = new Comando(Parar);
        ComandoSalvarNovaCalibracao = new Comando(Salvar, () => PodeSalvar);
        ComandoLimpar = new Comando(() => { Amostras.Clear(); Progresso = 0; });
    }

    public ProdutoFertil Produto { get; }

    /// <summary>As coletas deste teste.</summary>
    public ObservableCollection<AmostraCalibracao> Amostras { get; } = new();

    private bool _testeEmAndamento;
    public bool TesteEmAndamento
    {
        get => _testeEmAndamento;
        set { if (Definir(ref _testeEmAndamento, value)) Notificar(nameof(PodeSalvar)); }
    }

    /// <summary>Voltas dadas na coleta em andamento.</summary>
    private double _progresso;
    public double Progresso { get => _progresso; private set => Definir(ref _progresso, value); }

    public double ProgressoMaximo => Produto.GirosNoTesteDoMotor;

    public bool PodeSalvar => Amostras.Count > 0 && !TesteEmAndamento;

    public Comando ComandoIniciarTesteFertilPeso { get; }

    public Comando IniciarCalibracao => ComandoIniciarTesteFertilPeso;

    public Comando ComandoPararTesteFertilPeso { get; }

    public Comando ComandoSalvarNovaCalibracao { get; }

    public Comando ComandoLimpar { get; }

    private void Iniciar()
    {
        _motor = ControladorEmbarcadoSimulado.Motor(Produto.IdMotor);
        _motor.ZerarVoltas();
        _motor.PropertyChanged += MotorGirou;
        Progresso = 0;
        Notificar(nameof(ProgressoMaximo));
        TesteEmAndamento = true;
        _motor.Girar(Produto.RpmNoTesteDoMotor, Produto.GirosNoTesteDoMotor);
    }

    private void MotorGirou(object? sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName != nameof(MotorSimulado.Voltas) || _motor is null)
            return;
        Progresso = _motor.Voltas;
        if (_motor.Girando)
            return;
        Amostras.Add(new AmostraCalibracao(Amostras.Count + 1, (float)_motor.PesoColetado, (float)_motor.Voltas));
        Encerrar();
    }

    private void Parar()
    {
        _motor?.Parar();
        Encerrar();
    }

    private void Encerrar()
    {
        if (_motor is not null)
            _motor.PropertyChanged -= MotorGirou;
        _motor = null;
        TesteEmAndamento = false;
    }

    private void Salvar()
    {
        Produto.GravarCalibracao(Amostras);
        _controlador.Salvar();
    }
}
