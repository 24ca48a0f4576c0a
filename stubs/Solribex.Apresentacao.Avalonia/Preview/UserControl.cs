// Stand-in for the maker's control library Solribex.Apresentacao.Avalonia (written from its callers).
using System;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml.Templates;

namespace Solribex.Apresentacao.Avalonia.Preview;

/// <summary>
/// A screen: an Avalonia UserControl with a typed presentation model (<typeparamref name="TModelo"/>)
/// for an input of type <typeparamref name="TEntrada"/>.
/// </summary>
public class UserControl<TModelo, TEntrada> : global::Avalonia.Controls.UserControl
    where TModelo : class
{
    private TModelo? modeloApresentacao;

    /// <summary>
    /// The presentation model. A plain field-backed property (readable from any thread); setting it also sets
    /// <c>DataContext</c>, and it follows <c>DataContext</c> when the host sets that instead.
    /// </summary>
    public TModelo? ModeloApresentacao
    {
        get => modeloApresentacao;
        set
        {
            modeloApresentacao = value;
            DataContext = value;
        }
    }

    /// <summary>Same as <see cref="ModeloApresentacao"/>.</summary>
    public TModelo? Model
    {
        get => ModeloApresentacao;
        set => ModeloApresentacao = value;
    }

    protected override void OnDataContextChanged(EventArgs e)
    {
        base.OnDataContextChanged(e);
        if (DataContext is TModelo modelo)
            modeloApresentacao = modelo;
        else if (DataContext is null)
            modeloApresentacao = null;
    }

    /// <summary>A data template the screen adds to its <c>DataTemplates</c> when it is initialized.</summary>
    protected virtual DataTemplate? CarregarDataTemplate() => null;

    /// <summary>Called each time the screen is loaded; the base runs <paramref name="callback"/>.</summary>
    protected virtual void UponInitialize(Action callback) => callback();

    /// <summary>Called each time the screen is unloaded; the base runs <paramref name="callback"/>.</summary>
    protected virtual void UponUninitialize(Action callback) => callback();

    protected override void OnInitialized()
    {
        base.OnInitialized();
        if (CarregarDataTemplate() is { } modelo)
            DataTemplates.Add(modelo);
    }

    protected override void OnLoaded(RoutedEventArgs e)
    {
        base.OnLoaded(e);
        UponInitialize(() => { });
    }

    protected override void OnUnloaded(RoutedEventArgs e)
    {
        base.OnUnloaded(e);
        UponUninitialize(() => { });
    }
}

/// <summary>A screen with an output of type <typeparamref name="TSaida"/> (<c>Solribex.Void</c> for none).</summary>
public class UserControl<TModelo, TEntrada, TSaida> : UserControl<TModelo, TEntrada>
    where TModelo : class
{
}

/// <summary>Design-time data type of the preview of a screen (<c>x:DataType="preview:Previews"</c>).</summary>
public class Previews
{
}
