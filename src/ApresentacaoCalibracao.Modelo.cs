/*
 * Code-behind for a calibration screen: a styled property holds the presentation model, and
 * setting it gives the model the command that opens the collection-finished dialog and makes the
 * model the DataContext. On initialization the five popups get content templates, and button
 * clicks forward to the model's commands. A nested context serves as service provider for content
 * builders, exposing the screen, its name scope and a stack of parents under construction.
 */
using System;
using System.Collections.Generic;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Templates;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using Avalonia.Media;
using Avalonia.Threading;
using Solribex.Maquina.Apresentacao.ModeloApresentacao;
using Solribex.Maquina.Cadastro.ServicoAplicacao;
using Solribex.Maquina.Controladores.ControladorFertil.Apresentacao;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao.Base;
using Solribex.Maquina.Controladores.ControladorFertil.ServicoAplicacao;

namespace Solribex.Maquina.Controladores.ControladorFertil.Apresentacao;

public partial class ApresentacaoCalibracao : UserControl
{
    /// <summary>
    /// Registered as a styled property so it can be bound from markup; new values are handled in
    /// OnPropertyChanged below.
    /// </summary>
    public static readonly StyledProperty<ModeloApresentacaoCalibracaoBase?> ModeloApresentacaoProperty =
        AvaloniaProperty.Register<ApresentacaoCalibracao, ModeloApresentacaoCalibracaoBase?>(nameof(ModeloApresentacao));

    public ModeloApresentacaoCalibracaoBase? ModeloApresentacao
    {
        get => GetValue(ModeloApresentacaoProperty);
        set => SetValue(ModeloApresentacaoProperty, value);
    }

    protected override void OnInitialized()
    {
        base.OnInitialized();
        // Each lambda ignores its arguments and builds fresh content every time the template is
        // applied, rather than once here.
        PerigoPopUp.DialogContentTemplate = new FuncDataTemplate<object>((_, _) => CriarConteudoPopUpPerigo());
        IniciarTestePopup.DialogContentTemplate = new FuncDataTemplate<object>((_, _) => CriarConteudoIniciarTeste());
        ColetaFinalizada.DialogContentTemplate = new FuncDataTemplate<object>((_, _) => CriarConteudoColetaFinalizada());
        SalvarTeste.DialogContentTemplate = CriarTemplatePopupSalvar();
        NovoTeste.DialogContentTemplate = new FuncDataTemplate<object>((_, _) => (Control)XamlClosure_2.Build_9(new XamlClosure_2.Contexto(this)));
    }

    protected override void OnPropertyChanged(AvaloniaPropertyChangedEventArgs change)
    {
        base.OnPropertyChanged(change);

        // A null or differently typed new value fails this pattern, so clearing the property
        // leaves the previous DataContext and command in place.
        if (change.Property == ModeloApresentacaoProperty && change.NewValue is ModeloApresentacaoCalibracaoBase modelo)
        {
            // Handing over the dialog's open command lets the model show the finished-collection
            // popup itself.
            modelo.ShowPopupColetaFinalizada = ColetaFinalizada.OpenDialogCommand;

            DataContext = modelo;
        }
    }

    /// <summary>
    /// The null-conditional makes clicks before a model is assigned do nothing.
    /// </summary>
    private void IniciarColeta_OnClick(object? sender, RoutedEventArgs e) => ModeloApresentacao?.ComandoIniciarTesteFertilPeso.Execute();

    private void SaveButton_Click(object? sender, RoutedEventArgs e) => ModeloApresentacao?.ComandoSalvarNovaCalibracao.Execute();

    private void NovoTesteClick(object? sender, RoutedEventArgs e) => ModeloApresentacao?.ComandoLimpar.Execute();

    /// <summary>O passo seguinte de uma coleta é iniciar outra.</summary>
    private Control CriarConteudoSeguinte() => CriarConteudoIniciarTeste();

    private partial class XamlClosure_2
    {
        /// <summary>
        /// The cast succeeds only for a Contexto; any other provider throws InvalidCastException.
        /// </summary>
        private static Contexto CreateContext(IServiceProvider e) => (Contexto)e;

        /// <summary>
        /// Resolves the context back to the screen and builds the start-test content as the next
        /// step.
        /// </summary>
        private static object Build_11(IServiceProvider e) => CreateContext(e).RootObject.CriarConteudoSeguinte();

        /// <summary>O contexto dos construtores acima: a tela (raiz e escopo de nomes) e o alvo do valor em construção.</summary>
        public sealed class Contexto(ApresentacaoCalibracao raiz) : IServiceProvider, IProvideValueTarget, IRootObjectProvider
        {
            private readonly Stack<object> pais = new();

            public ApresentacaoCalibracao RootObject => raiz;

            public INameScope? AvaloniaNameScope => NameScope.GetNameScope(raiz);

            public object? ProvideTargetProperty { get; set; }

            /// <summary>
            /// Innermost parent being built, or the screen when the stack is empty; after
            /// PushParent(a) then PushParent(b) this returns b, and after one PopParent it returns
            /// a.
            /// </summary>
            public object TargetObject => pais.Count > 0 ? pais.Peek() : raiz;

            /// <summary>
            /// Asserted non-null, so ProvideTargetProperty must be set before this is read.
            /// </summary>
            public object TargetProperty => ProvideTargetProperty!;

            object IRootObjectProvider.RootObject => raiz;

            public object IntermediateRootObject => raiz;

            public void PushParent(object pai) => pais.Push(pai);

            public void PopParent() => pais.Pop();

            /// <summary>
            /// Returns this context for any type it implements, such as the three interfaces above,
            /// and null for anything else.
            /// </summary>
            public object? GetService(Type tipo) => tipo.IsInstanceOfType(this) ? this : null;
        }
    }
}
