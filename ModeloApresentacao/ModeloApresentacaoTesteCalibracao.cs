using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao.Base;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao.Cadastro;

namespace Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao;

/// <summary>Teste de peso da calibração: as coletas da calibração, com o progresso (voltas) da coleta em andamento.</summary>
public class ModeloApresentacaoTesteCalibracao(ModeloControladorFertil controlador) : ModeloApresentacaoCalibracaoBase(controlador)
{
    /// <summary>Voltas dadas na coleta em andamento.</summary>
    private double _progresso;
    public double Progresso { get => _progresso; private set => Definir(ref _progresso, value); }

    public double ProgressoMaximo => Produto.GirosNoTesteDoMotor;

    public Comando IniciarCalibracao => ComandoIniciarTesteFertilPeso;

    protected override void Iniciar()
    {
        Progresso = 0;
        Notificar(nameof(ProgressoMaximo));
        base.Iniciar();
    }

    protected override void Girou(double voltas) => Progresso = voltas;

    protected override void Limpar()
    {
        base.Limpar();
        Progresso = 0;
    }
}
