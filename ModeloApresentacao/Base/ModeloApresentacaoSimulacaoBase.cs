using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao.Cadastro;
using Solribex.Maquina.Embarcado;

namespace Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao.Base;

/// <summary>
/// Simulação de velocidade: para a velocidade simulada, a largura de trabalho e a dose e a calibração de cada produto,
/// gira o motor do produto no RPM que entrega a dose e traz de volta, do RPM do motor, a dose real e o seu desvio.
/// </summary>
public abstract class ModeloApresentacaoSimulacaoBase : ModeloBase
{
    private readonly ModeloControladorFertil _controlador;

    protected ModeloApresentacaoSimulacaoBase(ModeloControladorFertil controlador)
    {
        _controlador = controlador;
        // The speed must be set before Simular runs below. Building the model already turns every
        // product's motor.
        _velocidadeSimulada = controlador.VelocidadeTeorica;
        Produtos = controlador.Produtos.Select(p => new SimulacaoProduto(p)).ToList();
        Simular();
    }

    public IReadOnlyList<SimulacaoProduto> Produtos { get; }

    public ICommand? ShowPopupAlterarDose { get; set; }

    /// <summary>Velocidade simulada, em km/h.</summary>
    private float _velocidadeSimulada;
    public float VelocidadeSimulada { get => _velocidadeSimulada; private set => Definir(ref _velocidadeSimulada, value); }

    private float? _novaVelocidadeSimulada;
    public float? NovaVelocidadeSimulada
    {
        get => _novaVelocidadeSimulada;
        set { if (Definir(ref _novaVelocidadeSimulada, value)) Notificar(nameof(PodeAlterarVelocidade)); }
    }

    public bool PodeAlterarVelocidade => NovaVelocidadeSimulada > 0;

    private float? _novaDoseTeorica;
    public float? NovaDoseTeorica
    {
        get => _novaDoseTeorica;
        set { if (Definir(ref _novaDoseTeorica, value)) Notificar(nameof(DoseTeoricaValida)); }
    }

    public bool DoseTeoricaValida => NovaDoseTeorica > 0;

    public void FuncaoAlterarDose(SimulacaoProduto produto)
    {
        // This assumes DoseTeoricaValida was true. A null entry throws here.
        produto.DoseTeorica = NovaDoseTeorica!.Value;
        // Only this product's RPM is recomputed. The others keep theirs.
        produto.Simular(_controlador.LarguraTrabalho, VelocidadeSimulada);
    }

    public void FuncaoAlterarVelocidade()
    {
        // This assumes PodeAlterarVelocidade was true. A null entry throws here.
        VelocidadeSimulada = NovaVelocidadeSimulada!.Value;
        Simular();
    }

    /// <summary>Para os motores (ao sair da simulação).</summary>
    public void Parar()
    {
        foreach (var produto in Produtos)
            produto.Parar();
    }

    private void Simular()
    {
        foreach (var produto in Produtos)
            produto.Simular(_controlador.LarguraTrabalho, VelocidadeSimulada);
    }

    /// <summary>Área trabalhada por minuto: largura (m) x velocidade (km/h) x 1000/60 (m/min) / 10000 (m² por ha).</summary>
    public static float HectaresPorMinuto(float larguraTrabalho, float velocidade) => larguraTrabalho * velocidade * 1000f / 60f / 10000f;

    /// <summary>RPM que entrega a dose (kg/ha): kg/min = dose x ha/min; voltas/min = kg/min / calibração (kg/volta); 0 sem calibração.</summary>
    public static float RpmParaDose(float dose, float calibracao, float larguraTrabalho, float velocidade) =>
        calibracao > 0 ? dose * HectaresPorMinuto(larguraTrabalho, velocidade) / calibracao : 0;
}

/// <summary>Um produto na simulação: a dose teórica, o RPM pedido ao seu motor, o RPM do motor, a dose real e o desvio (%).</summary>
public class SimulacaoProduto : ModeloBase
{
    private readonly ProdutoFertil _produto;
    private readonly MotorSimulado _motor;
    private float _hectaresPorMinuto;

    public SimulacaoProduto(ProdutoFertil produto)
    {
        _produto = produto;
        _motor = ControladorEmbarcadoSimulado.Motor(produto.IdMotor);
    }

    private void MotorMudou(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        if (e.PropertyName == nameof(MotorSimulado.Rpm))
            AtualizarDoseReal();
    }

    public string Nome => _produto.Nome;

    /// <summary>Dose teórica, em kg/ha.</summary>
    public float DoseTeorica
    {
        get => _produto.DoseTeorica;
        set { _produto.DoseTeorica = value; Notificar(); }
    }

    /// <summary>RPM que entrega a dose teórica.</summary>
    private float _rpmMotor;
    public float RpmMotor { get => _rpmMotor; private set => Definir(ref _rpmMotor, value); }

    public float RpmAtual => _motor.Rpm;

    /// <summary>Dose real, em kg/ha, a partir do RPM do motor.</summary>
    public float DoseReal => _produto.DoseReal;

    /// <summary>Desvio da dose real em relação à teórica, em %.</summary>
    private float _desvio;
    public float Desvio { get => _desvio; private set => Definir(ref _desvio, value); }

    /// <summary>Gira o motor no RPM da dose e passa a seguir o seu RPM (até <see cref="Parar"/>).</summary>
    internal void Simular(float larguraTrabalho, float velocidade)
    {
        // Removing before adding keeps exactly one subscription, however many times Simular is
        // called. Removing an absent handler does nothing.
        _motor.PropertyChanged -= MotorMudou;
        _motor.PropertyChanged += MotorMudou;
        // This must be stored before AtualizarDoseReal, which divides by it. Example: 12 m at 10
        // km/h gives 12 x 10 x 1000 / 60 / 10000 = 0.2 ha/min.
        _hectaresPorMinuto = ModeloApresentacaoSimulacaoBase.HectaresPorMinuto(larguraTrabalho, velocidade);
        // Example: 100 kg/ha x 0.2 ha/min = 20 kg/min. At 0.5 kg per turn that is 40 rpm. A
        // calibration of 0 gives 0.
        RpmMotor = ModeloApresentacaoSimulacaoBase.RpmParaDose(DoseTeorica, _produto.Calibracao, larguraTrabalho, velocidade);
        // Zero RPM (no calibration, zero dose or zero speed) stops the motor rather than turning
        // it at 0.
        if (RpmMotor > 0)
            _motor.Girar(RpmMotor);
        else
            _motor.Parar();
        // The real dose is recomputed now even if the motor raises no Rpm change.
        AtualizarDoseReal();
    }

    /// <summary>Para o motor e deixa de seguir o seu RPM: fora da simulação, ele não muda mais a dose real do produto.</summary>
    internal void Parar()
    {
        // DoseReal keeps the last value computed before stopping.
        _motor.PropertyChanged -= MotorMudou;
        _motor.Parar();
    }

    private void AtualizarDoseReal()
    {
        // This inverts RpmParaDose: 40 rpm x 0.5 kg per turn / 0.2 ha/min = 100 kg/ha. Zero area
        // per minute gives 0.
        _produto.DoseReal = _hectaresPorMinuto > 0 ? _motor.Rpm * _produto.Calibracao / _hectaresPorMinuto : 0;
        // DesvioDose is read back from the product after DoseReal is set, so this order must stay.
        Desvio = _produto.DesvioDose;
        Notificar(nameof(RpmAtual));
        Notificar(nameof(DoseReal));
    }
}
