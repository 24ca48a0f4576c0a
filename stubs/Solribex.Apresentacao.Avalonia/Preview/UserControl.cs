// Stand-in da biblioteca de controles do fabricante Solribex.Apresentacao.Avalonia (escrita a partir do uso).
using System;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml.Templates;

namespace Solribex.Apresentacao.Avalonia.Preview;

/// <summary>
/// Uma tela: um UserControl do Avalonia com modelo de apresentação tipado (<typeparamref name="TModelo"/>)
/// de entrada do tipo <typeparamref name="TEntrada"/>.
/// </summary>
public class UserControl<TModelo, TEntrada> : global::Avalonia.Controls.UserControl
    where TModelo : class
{
    private TModelo? modeloApresentacao;

    /// <summary>
    /// O modelo de apresentação. Propriedade simples sobre um campo (legível de qualquer thread); defini-la
    /// define <c>DataContext</c>, e ela segue <c>DataContext</c> se é o hospedeiro que o define.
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

    /// <summary>Igual a <see cref="ModeloApresentacao"/>.</summary>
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

    /// <summary>Um data template que a tela junta aos seus <c>DataTemplates</c> ao iniciar.</summary>
    protected virtual DataTemplate? CarregarDataTemplate() => null;

    /// <summary>Chamado a cada carga da tela; a base executa <paramref name="callback"/>.</summary>
    protected virtual void UponInitialize(Action callback) => callback();

    /// <summary>Chamado a cada descarga da tela; a base executa <paramref name="callback"/>.</summary>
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

/// <summary>Uma tela com saída do tipo <typeparamref name="TSaida"/> (<c>Solribex.Void</c> se nenhuma).</summary>
public class UserControl<TModelo, TEntrada, TSaida> : UserControl<TModelo, TEntrada>
    where TModelo : class
{
}

/// <summary>Tipo de dados da prévia de uma tela em design (<c>x:DataType="preview:Previews"</c>).</summary>
public class Previews
{
}
