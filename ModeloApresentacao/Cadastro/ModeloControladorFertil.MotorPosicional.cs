using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao.Base;

namespace Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao.Cadastro;

/// <summary>Os ganhos do controle do motor posicional.</summary>
public record GanhosMotor(float? Proporcional, float? IntegralR, float? IntegralF, float? DerivaR, float? DerivaF);

public partial class SecaoFertil
{
    /// <summary>Ganhos do motor posicional da seção (gravados pela tela do motor posicional).</summary>
    public GanhosMotor GanhosMotorPosicional { get; set; } = new(0, 0, 0, 0, 0);

    /// <summary>Pulsos do sensor por volta do motor posicional da seção.</summary>
    public float? PulsosPorVoltaPosicional { get; set; } = 0;
}

public partial class ModeloControladorFertil
{
    /// <summary>Configuração avançada do motor posicional.</summary>
    public ConfiguracaoAvancadaMotorPosicional MotorPosicionalAvancado { get; } = new();
}

/// <summary>A configuração avançada do motor posicional.</summary>
public class ConfiguracaoAvancadaMotorPosicional : ModeloBase
{
    public float ZonaMorta { get; set; }
    public float IncrementoMaximo { get; set; }
    public int Maximo { get; set; } = 100;
    public int Minimo { get; set; }
}
