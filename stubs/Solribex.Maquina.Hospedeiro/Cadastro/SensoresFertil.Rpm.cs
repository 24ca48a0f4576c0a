// Stand-in do programa hospedeiro: o sensor de RPM de um motor dosador, lido do controlador embarcado (simulado).
using Solribex.Maquina.Embarcado;

namespace Solribex.Maquina.Cadastro.ServicoAplicacao.DominioControlador.ModuloFertil.Sensores;

public partial class SensoresFertil
{
    private readonly int _idMotor;

    /// <summary>O motor medido; o sensor avisa cada mudança do seu RPM.</summary>
    public int IdMotor
    {
        get => _idMotor;
        init
        {
            _idMotor = value;
            ControladorEmbarcadoSimulado.Motor(value).PropertyChanged += (_, e) =>
            {
                if (e.PropertyName == nameof(MotorSimulado.Rpm))
                    Notificar(nameof(Rpm));
            };
        }
    }

    public float Rpm => ControladorEmbarcadoSimulado.Motor(IdMotor).Rpm;
}
