// Stand-in for the maker's control library Solribex.Apresentacao.Avalonia (written from its callers).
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
/// A popup in place: while <see cref="IsOpen"/>, it covers its own area with a dim background and shows,
/// centred, its <see cref="DialogContentTemplate"/> built with the parameter it was opened with, or else with
/// its DataContext. The shown content is a logical descendant of the DialogHost, so names and ElementName
/// bindings inside it are looked up in the view's name scope.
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

    /// <summary>Raised when the dialog closes.</summary>
    public event EventHandler<DialogClosingEventArgs>? DialogClosing;

    /// <summary>The background drawn right behind the dialog's content.</summary>
    public IBrush? Background { get => GetValue(BackgroundProperty); set => SetValue(BackgroundProperty, value); }

    public bool IsOpen { get => GetValue(IsOpenProperty); set => SetValue(IsOpenProperty, value); }

    /// <summary>The template of what is shown while open.</summary>
    public IDataTemplate? DialogContentTemplate { get => GetValue(DialogContentTemplateProperty); set => SetValue(DialogContentTemplateProperty, value); }

    /// <summary>Opens the dialog; its parameter, if not null, is what the template is built with.</summary>
    public ICommand OpenDialogCommand { get; }

    /// <summary>Closes the dialog.</summary>
    public ICommand CloseDialogCommand { get; }

    /// <summary>A name the host program gives the dialog.</summary>
    public string? Identifier { get; set; }

    /// <summary>
    /// The DialogHost of <paramref name="controle"/>: itself, the one it is shown in, or else the open one
    /// (or the first one) among its logical descendants.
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

    /// <summary>Closes the dialog.</summary>
    public Task CloseAsync()
    {
        IsOpen = false;
        return Task.CompletedTask;
    }

    /// <summary>
    /// Opens the DialogHost named <paramref name="nome"/> (this one, or one in this one's name scope) with
    /// <paramref name="texto"/> and an OK button that closes it (unless its DialogContentTemplate takes strings);
    /// the task ends when that dialog closes.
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
        // Without a parameter the content takes the DialogHost's DataContext (and follows it).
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
