using System;
using System.Linq;
using System.Threading.Tasks;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Headless;
using Avalonia.Input;
using Avalonia.Threading;
using Avalonia.VisualTree;
using Exemplo;
using Solribex.Apresentacao.Avalonia.Buttons;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao.Cadastro;

namespace Testes;

/// <summary>Abre uma tela como o exemplo a abre e a usa como o usuário: clica no que está visível e digita.</summary>
public static class Tela
{
    public static Window Abrir(string nome, ModeloControladorFertil? controlador = null)
    {
        // A fixed size gives controls nonzero bounds, which the centre-click in Clicar needs.
        var janela = new Window { Width = 1280, Height = 800, Content = Hospedeiro.AbrirTela(nome, controlador ?? Hospedeiro.CriarControlador()) };
        janela.Show();
        Processar(janela);
        return janela;
    }

    public static void Processar(Window janela)
    {
        // Jobs, then layout, then jobs again, so work queued by the layout pass also runs before
        // any assert.
        Dispatcher.UIThread.RunJobs();
        janela.UpdateLayout();
        Dispatcher.UIThread.RunJobs();
    }

    /// <summary>Deixa o tempo correr (o controlador simulado gira os motores) e processa a tela.</summary>
    public static async Task Esperar(this Window janela, double segundos)
    {
        await Task.Delay(TimeSpan.FromSeconds(segundos));
        Processar(janela);
    }

    /// <summary>
    /// Only visible controls count. First throws when nothing matches, which fails the test at the
    /// lookup.
    /// </summary>
    public static T Achar<T>(this Visual raiz, Func<T, bool>? filtro = null) where T : Visual =>
        raiz.GetVisualDescendants().OfType<T>().Where(c => c.IsEffectivelyVisible).First(filtro ?? (_ => true));

    public static VButton Botao(this Visual raiz, string texto) => raiz.Achar<VButton>(b => b.VText == texto);

    public static void Clicar(this Window janela, Control controle)
    {
        // The click goes to the control's centre in window coordinates and passes through hit
        // testing like a real one. The ! throws if the control is not in the window's tree.
        var centro = controle.TranslatePoint(new Point(controle.Bounds.Width / 2, controle.Bounds.Height / 2), janela)!.Value;
        janela.MouseDown(centro, MouseButton.Left);
        janela.MouseUp(centro, MouseButton.Left);
        Processar(janela);
    }

    public static void Clicar(this Window janela, string textoDoBotao) => janela.Clicar(janela.Botao(textoDoBotao));

    /// <summary>Troca o texto de uma caixa pelo <paramref name="texto"/>, tecla a tecla.</summary>
    public static void Digitar(this Window janela, Control caixa, string texto)
    {
        // Accepts either a TextBox or a control that contains one.
        var campo = caixa as TextBox ?? caixa.Achar<TextBox>();
        janela.Clicar(campo);
        // Selecting all before Backspace clears the old text, so the typed text replaces it
        // instead of appending.
        campo.SelectAll();
        janela.KeyPress(Key.Back, RawInputModifiers.None, PhysicalKey.Backspace, null);
        janela.KeyTextInput(texto);
        Processar(janela);
    }
}
