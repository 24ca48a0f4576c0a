/*
 * Base for presentation models that raises PropertyChanged. Definir stores a value and notifies
 * only when it differs. Notificar raises the event directly, for computed properties.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao.Base;

/// <summary>Base dos modelos de apresentação: avisa a tela de cada valor alterado.</summary>
public abstract class ModeloBase : INotifyPropertyChanged
{
    public event PropertyChangedEventHandler? PropertyChanged;

    protected bool Definir<T>(ref T campo, T valor, [CallerMemberName] string? propriedade = null)
    {
        // Uses the type's default equality. An equal value returns false and raises nothing, which
        // callers use to skip follow-up refreshes.
        if (EqualityComparer<T>.Default.Equals(campo, valor))
            return false;
        campo = valor;
        Notificar(propriedade);
        return true;
    }

    protected void Notificar([CallerMemberName] string? propriedade = null) =>
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propriedade));
}
