/*
 * Each section carries one hydraulic motor configuration, created with the section and never
 * replaced. The configuration holds the output limits and a nested dither and PID calibration as
 * nullable floats. Every property starts at 0 and is set through Definir, which reports whether
 * the value changed. Copiar brings one configuration's values into another: it fills the nested
 * calibration first, then the output limits, and keeps both existing objects in place.
 */
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao.Base;

namespace Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao.Cadastro;

public partial class SecaoFertil
{
    /// <summary>As configurações do motor hidráulico da seção, como o controlador as guarda.</summary>
    public ConfiguracaoMotorHidraulico MotorHidraulico { get; } = new();
}

/// <summary>As configurações de um motor hidráulico: o dither, o PID, os filtros e os limites da saída.</summary>
public class ConfiguracaoMotorHidraulico : ModeloBase
{
    /// <summary>
    /// This property is get-only, so the nested object lives as long as the configuration. That is
    /// why Copiar copies into it instead of assigning origem's instance, so anything holding this
    /// reference still sees the copied values.
    /// </summary>
    public CalibracaoDitherMotor CalibracaoDitherMotor { get; } = new();

    /// <summary>
    /// Each value is nullable but starts at 0, not null, so a new configuration reads as all zeros.
    /// Null can still be assigned and is copied as-is by Copiar.
    /// </summary>
    private float? _zonaMorta = 0;
    public float? ZonaMorta { get => _zonaMorta; set => Definir(ref _zonaMorta, value); }

    private float? _maximo = 0;
    public float? Maximo { get => _maximo; set => Definir(ref _maximo, value); }

    private float? _minimo = 0;
    public float? Minimo { get => _minimo; set => Definir(ref _minimo, value); }

    private float? _inicial = 0;
    public float? Inicial { get => _inicial; set => Definir(ref _inicial, value); }

    private float? _incrementoMaximo = 0;
    public float? IncrementoMaximo { get => _incrementoMaximo; set => Definir(ref _incrementoMaximo, value); }

    /// <summary>Passa a ter os valores de <paramref name="origem"/>.</summary>
    public void Copiar(ConfiguracaoMotorHidraulico origem)
    {
        // Copying field by field means the two configurations share no calibration object, so
        // later edits to one never reach the other.
        CalibracaoDitherMotor.Copiar(origem.CalibracaoDitherMotor);
        // The values go through the property setters rather than the backing fields, so each
        // change passes through Definir like an ordinary edit.
        ZonaMorta = origem.ZonaMorta;
        Maximo = origem.Maximo;
        Minimo = origem.Minimo;
        Inicial = origem.Inicial;
        IncrementoMaximo = origem.IncrementoMaximo;
    }
}

/// <summary>O dither (frequência, menor duty cycle), o RPM mínimo, os ganhos do PID, os filtros e os pulsos por volta do sensor.</summary>
public class CalibracaoDitherMotor : ModeloBase
{
    private float? _frequencia = 0;
    public float? Frequencia { get => _frequencia; set => Definir(ref _frequencia, value); }

    private float? _menorDutyCicle = 0;
    public float? MenorDutyCicle { get => _menorDutyCicle; set => Definir(ref _menorDutyCicle, value); }

    private float? _rpmMinimo = 0;
    public float? RPMMinimo { get => _rpmMinimo; set => Definir(ref _rpmMinimo, value); }

    private float? _proporcional = 0;
    public float? Proporcional { get => _proporcional; set => Definir(ref _proporcional, value); }

    private float? _integrativo = 0;
    public float? Integrativo { get => _integrativo; set => Definir(ref _integrativo, value); }

    private float? _derivativo = 0;
    public float? Derivativo { get => _derivativo; set => Definir(ref _derivativo, value); }

    private float? _filtroF = 0;
    public float? FiltroF { get => _filtroF; set => Definir(ref _filtroF, value); }

    private float? _filtroK = 0;
    public float? FiltroK { get => _filtroK; set => Definir(ref _filtroK, value); }

    private float? _pulsosPorVolta = 0;
    public float? PulsosPorVolta { get => _pulsosPorVolta; set => Definir(ref _pulsosPorVolta, value); }

    /// <summary>
    /// Copies all nine values. A null origem throws on its first member access, before any field is
    /// changed.
    /// </summary>
    public void Copiar(CalibracaoDitherMotor origem)
    {
        Frequencia = origem.Frequencia;
        MenorDutyCicle = origem.MenorDutyCicle;
        RPMMinimo = origem.RPMMinimo;
        Proporcional = origem.Proporcional;
        Integrativo = origem.Integrativo;
        Derivativo = origem.Derivativo;
        FiltroF = origem.FiltroF;
        FiltroK = origem.FiltroK;
        PulsosPorVolta = origem.PulsosPorVolta;
    }
}
