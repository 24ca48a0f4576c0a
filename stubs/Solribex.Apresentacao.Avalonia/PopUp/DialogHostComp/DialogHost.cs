// Stand-in da biblioteca de controles do fabricante Solribex.Apresentacao.Avalonia (escrita a partir do uso).
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Templates;
using Avalonia.Data;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.VisualTree;
using Avalonia.Layout;
using Avalonia.LogicalTree;
using Avalonia.Media;
using Avalonia.Media.Immutable;

namespace Solribex.Apresentacao.Avalonia.PopUp.DialogHostComp;

/// <summary>
/// Um popup no lugar: enquanto <see cref="IsOpen"/>, cobre a própria área com um fundo escuro e mostra,
/// no centro, o <see cref="DialogContentTemplate"/> montado com o parâmetro com que foi aberto, ou senão com
/// o DataContext. O conteúdo é descendente lógico do DialogHost, então os nomes e os bindings ElementName
/// dentro dele são procurados no escopo de nomes da vista.
/// </summary>
public class DialogHost : Control
{
    public static readonly StyledProperty<IBrush?> BackgroundProperty = Border.BackgroundProperty.AddOwner<DialogHost>();

    public static readonly StyledProperty<bool> IsOpenProperty =
        AvaloniaProperty.Register<DialogHost, bool>(nameof(IsOpen), defaultBindingMode: BindingMode.TwoWay);

    public static readonly StyledProperty<IDataTemplate?> DialogContentTemplateProperty =
        AvaloniaProperty.Register<DialogHost, IDataTemplate?>(nameof(DialogContentTemplate));

    public static readonly DirectProperty<DialogHost, ICommand> OpenDialogCommandProperty =
        AvaloniaProperty.RegisterDirect<DialogHost, ICommand>(nameof(OpenDialogCommand), o => o.OpenDialogCommand);

    public static readonly DirectProperty<DialogHost, ICommand> CloseDialogCommandProperty =
        AvaloniaProperty.RegisterDirect<DialogHost, ICommand>(nameof(CloseDialogCommand), o => o.CloseDialogCommand);

    private static readonly IBrush Escurecido = new ImmutableSolidColorBrush(0x99000000);

    private readonly Border fundo;
    private readonly Border cartao;
    private object? parametro;
    private TaskCompletionSource? fechamento;

    public DialogHost()
    {
        OpenDialogCommand = new Comando(Abrir);
        CloseDialogCommand = new Comando(_ => IsOpen = false);
        cartao = new Border { HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Center };
        fundo = new Border { Background = Escurecido, IsVisible = false, Child = cartao };
        LogicalChildren.Add(fundo);
        VisualChildren.Add(fundo);
    }

    /// <summary>Disparado ao fechar o diálogo.</summary>
    public event EventHandler<DialogClosingEventArgs>? DialogClosing;

    /// <summary>O fundo desenhado logo atrás do conteúdo do diálogo.</summary>
    public IBrush? Background { get => GetValue(BackgroundProperty); set => SetValue(BackgroundProperty, value); }

    public bool IsOpen { get => GetValue(IsOpenProperty); set => SetValue(IsOpenProperty, value); }

    /// <summary>O modelo do que se mostra enquanto aberto.</summary>
    public IDataTemplate? DialogContentTemplate { get => GetValue(DialogContentTemplateProperty); set => SetValue(DialogContentTemplateProperty, value); }

    /// <summary>Abre o diálogo; o parâmetro, se não for null, é com o que o modelo é montado.</summary>
    public ICommand OpenDialogCommand { get; }

    /// <summary>Fecha o diálogo.</summary>
    public ICommand CloseDialogCommand { get; }

    /// <summary>O nome que o hospedeiro dá ao diálogo.</summary>
    public string? Identifier { get; set; }

    /// <summary>
    /// O DialogHost de <paramref name="controle"/>: ele mesmo, aquele em que aparece, ou senão o aberto
    /// (ou o primeiro) entre os seus descendentes lógicos.
    /// </summary>
    public static DialogHost GetDialogHost(Control controle)
    {
        if (controle is DialogHost proprio)
            return proprio;
        if (controle.GetLogicalAncestors().OfType<DialogHost>().FirstOrDefault() is { } externo)
            return externo;
        var internos = controle.GetLogicalDescendants().OfType<DialogHost>().ToList();
        return internos.FirstOrDefault(d => d.IsOpen) ?? internos.FirstOrDefault()
            ?? throw new InvalidOperationException("No DialogHost found for this control.");
    }

    /// <summary>Fecha o diálogo.</summary>
    public Task CloseAsync()
    {
        IsOpen = false;
        return Task.CompletedTask;
    }

    /// <summary>
    /// Abre o DialogHost chamado <paramref name="nome"/> (este, ou um do escopo de nomes deste) com
    /// <paramref name="texto"/> e um botão OK que o fecha (salvo se o DialogContentTemplate aceita strings);
    /// a tarefa termina quando esse diálogo fecha.
    /// </summary>
    public Task ExibirPopUp(string nome, string texto)
    {
        var alvo = Name == nome ? this : this.FindNameScope()?.Find<DialogHost>(nome)
            ?? throw new InvalidOperationException($"No DialogHost named '{nome}'.");
        alvo.fechamento ??= new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
        var tarefa = alvo.fechamento.Task;
        var ok = new Button { Content = "OK", FontSize = 32, Width = 200, HorizontalContentAlignment = HorizontalAlignment.Center, HorizontalAlignment = HorizontalAlignment.Center, Margin = new Thickness(0, 32, 0, 0) };
        ok.Click += (_, _) => alvo.IsOpen = false;
        alvo.Abrir(alvo.DialogContentTemplate?.Match(texto) == true ? texto : new Border
        {
            Background = Brushes.Black, BorderBrush = Brushes.White, BorderThickness = new Thickness(2), CornerRadius = new CornerRadius(12), Padding = new Thickness(48, 32),
            Child = new StackPanel { Children = { new TextBlock { Text = texto, FontSize = 32, TextWrapping = TextWrapping.Wrap, MaxWidth = 800 }, ok } },
        });
        return tarefa;
    }

    protected override void OnPropertyChanged(AvaloniaPropertyChangedEventArgs change)
    {
        base.OnPropertyChanged(change);
        if (change.Property == IsOpenProperty)
        {
            if (IsOpen)
                Mostrar();
            else
                Esconder();
        }
        else if (change.Property == BackgroundProperty)
            cartao.Background = Background;
        else if (IsOpen && change.Property == DialogContentTemplateProperty)
            Mostrar();
    }

    private void Abrir(object? parametroAbertura)
    {
        parametro = parametroAbertura;
        if (IsOpen)
            Mostrar();
        else
            IsOpen = true;
    }

    private void Mostrar()
    {
        // Sem parâmetro, o conteúdo toma o DataContext do DialogHost (e o acompanha).
        if (parametro is null)
            cartao.ClearValue(DataContextProperty);
        else
            cartao.DataContext = parametro;
        var dado = parametro ?? DataContext;
        var modelo = DialogContentTemplate?.Match(dado) == false ? this.FindDataTemplate(dado) : DialogContentTemplate ?? this.FindDataTemplate(dado);
        cartao.Child = modelo?.Build(dado) ?? dado as Control ?? (dado is null ? null : new TextBlock { Text = dado.ToString() });
        fundo.IsVisible = true;
        TopLevel.GetTopLevel(this)?.AddHandler(PointerPressedEvent, BloquearFora, RoutingStrategies.Tunnel);
    }

    // Aberto, o diálogo é modal: um toque fora dele não chega ao resto da tela.
    private void BloquearFora(object? sender, PointerPressedEventArgs e)
    {
        if (e.Source is not Visual alvo || !fundo.IsVisualAncestorOf(alvo))
            e.Handled = true;
    }

    private void Esconder()
    {
        DialogClosing?.Invoke(this, new DialogClosingEventArgs());
        fundo.IsVisible = false;
        TopLevel.GetTopLevel(this)?.RemoveHandler(PointerPressedEvent, BloquearFora);
        cartao.Child = null;
        parametro = null;
        var tarefa = fechamento;
        fechamento = null;
        tarefa?.TrySetResult();
    }

    private sealed class Comando(Action<object?> executar) : ICommand
    {
        public event EventHandler? CanExecuteChanged
        {
            add { }
            remove { }
        }

        public bool CanExecute(object? parameter) => true;

        public void Execute(object? parameter) => executar(parameter);
    }
}
