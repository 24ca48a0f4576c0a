// Stand-in do controlador embarcado (um dispositivo): um controlador simulado que gira os motores dosadores.
// Cada motor acelera em direção ao RPM pedido; as voltas dadas e o peso coletado (voltas x kg por volta do produto) vêm do giro.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Avalonia.Threading;

namespace Solribex.Maquina.Embarcado;

public partial class MotorSimulado : INotifyPropertyChanged
{
    public const float AceleracaoRpmPorSegundo = 300;

    public MotorSimulado(int id) => Id = id;

    public event PropertyChangedEventHandler? PropertyChanged;

    public int Id { get; }

    /// <summary>Quanto produto cai a cada volta do dosador (propriedade física do produto, não a calibração do terminal).</summary>
    public float KgPorVolta { get; set; } = 0.5f;

    /// <summary>RPM que o motor alcança em potência máxima.</summary>
    public float RpmMaximoFisico { get; set; } = 180;

    /// <summary>Seção sem comunicação: o motor não responde.</summary>
    public bool SemComunicacao { get; set; }

    public float RpmAlvo { get; private set; }

    public float Rpm { get; private set; }

    public double Voltas { get; private set; }

    public double PesoColetado => Voltas * KgPorVolta;

    public bool Girando => RpmAlvo > 0 || Rpm > 0;

    private double? _voltasLimite;

    /// <summary>Gira a <paramref name="rpm"/> (limitado ao máximo físico); com <paramref name="voltas"/>, para sozinho ao completá-las.</summary>
    public void Girar(float rpm, double? voltas = null)
    {
        if (SemComunicacao)
            return;
        RpmAlvo = Math.Clamp(rpm, 0, RpmMaximoFisico);
        _voltasLimite = voltas is null ? null : Voltas + voltas;
        ControladorEmbarcadoSimulado.Ligar();
    }

    public void Parar() => RpmAlvo = 0;

    /// <summary>O motor em repouso, como ao ligar o controlador.</summary>
    public void Desligar()
    {
        Rpm = RpmAlvo = 0;
        _voltasLimite = null;
    }

    internal void Avancar(double segundos)
    {
        var passo = (float)(AceleracaoRpmPorSegundo * segundos);
        Rpm = Rpm < RpmAlvo ? Math.Min(RpmAlvo, Rpm + passo) : Math.Max(RpmAlvo, Rpm - passo);
        Voltas += Rpm / 60.0 * segundos;
        if (_voltasLimite is double limite && Voltas >= limite)
        {
            Voltas = limite;
            Rpm = RpmAlvo = 0;
            _voltasLimite = null;
        }
        Notificar(nameof(Rpm));
        Notificar(nameof(Voltas));
        Notificar(nameof(PesoColetado));
    }

    private void Notificar(string propriedade) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propriedade));
}

public static class ControladorEmbarcadoSimulado
{
    public static readonly TimeSpan Intervalo = TimeSpan.FromMilliseconds(50);

    private static readonly Dictionary<int, MotorSimulado> Motores = new();

    private static DispatcherTimer? _relogio;

    public static MotorSimulado Motor(int id)
    {
        if (!Motores.TryGetValue(id, out var motor))
            Motores[id] = motor = new MotorSimulado(id);
        return motor;
    }

    internal static void Ligar()
    {
        // Um relógio por despachante da interface (os testes recriam o despachante a cada teste).
        if (_relogio is null || _relogio.Dispatcher != Dispatcher.UIThread)
            _relogio = new DispatcherTimer(Intervalo, DispatcherPriority.Normal, (_, _) => Avancar(Intervalo.TotalSeconds));
        _relogio.Start();
    }

    private static void Avancar(double segundos)
    {
        var girando = Motores.Values.Where(m => m.Girando).ToList();
        girando.ForEach(m => m.Avancar(segundos));
        if (girando.Count == 0)
            _relogio?.Stop();
    }
}
