/*
 * Wraps an action and an optional guard as the ICommand the screens bind to. Execute runs the
 * action only when the guard allows it. After its state changes, a model calls
 * AtualizarPodeExecutar so bound controls ask CanExecute again.
 */
using System;
using System.Windows.Input;

namespace Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao.Base;

/// <summary>O comando de todas as telas: <c>Execute()</c>, <c>Execute(null)</c> e <c>Executar()</c> fazem o mesmo.</summary>
public class Comando : ICommand
{
    private readonly Action<object?> _executar;
    private readonly Func<bool>? _podeExecutar;

    /// <summary>
    /// Adapts the parameterless action to the object-taking form, and the parameter is discarded.
    /// </summary>
    public Comando(Action executar, Func<bool>? podeExecutar = null) : this(_ => executar(), podeExecutar) { }

    public Comando(Action<object?> executar, Func<bool>? podeExecutar = null)
    {
        _executar = executar;
        _podeExecutar = podeExecutar;
    }

    public event EventHandler? CanExecuteChanged;

    /// <summary>
    /// With no guard the command is always enabled, and the parameter never affects the answer.
    /// </summary>
    public bool CanExecute(object? parametro = null) => _podeExecutar?.Invoke() ?? true;

    public void Execute(object? parametro = null)
    {
        if (CanExecute(parametro))
            _executar(parametro);
    }

    public void Executar() => Execute();

    public void AtualizarPodeExecutar() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);
}
