/*
 * Measures a section's maximum RPM with the simulated motors and saves it into the product's
 * section. The test also covers the disconnected state, the danger prompt and the locked controls
 * while running. It checks that the saved value comes back when the section is chosen again.
 */
using System.Linq;
using System.Threading.Tasks;
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Avalonia.VisualTree;
using Exemplo;
using Solribex.Apresentacao.Avalonia.Inputs;
using Solribex.Apresentacao.Avalonia.PopUp.DialogHostComp;
using Solribex.Apresentacao.Avalonia.ProgressBars;
using Xunit;

namespace Testes;

/// <summary>
/// Same collection as SimulacaoTests, so the two never run at the same time over the shared
/// simulated motors.
/// </summary>
[Collection("Motores simulados")]
public class TesteRpmMaximoTests
{
    [AvaloniaFact]
    public async Task MedeESalvaORpmMaximoDaSecao()
    {
        var controlador = Hospedeiro.CriarControlador();
        var janela = Tela.Abrir("ApresentacaoTesteRpmMaximo", controlador);
        var produtos = janela.Achar<VComboBox>();
        var secoes = janela.Achar<VComboBox>(c => c != produtos);
        // The status panel has no name, so it is found by its height.
        var status = janela.Achar<Border>(b => b.Height == 267);

        produtos.SelectedIndex = 2;
        secoes.SelectedIndex = 2;
        Tela.Processar(janela);
        // Product 2, section 2 has no communication. This shows as the semComunicacao class and a
        // disabled panel.
        Assert.Contains("semComunicacao", status.Classes);
        Assert.False(status.IsEffectivelyEnabled);

        produtos.SelectedIndex = 1;
        Tela.Processar(janela);
        secoes.SelectedIndex = 1;
        Tela.Processar(janela);
        janela.Clicar("Iniciar");
        var perigo = janela.Achar<DialogHost>();
        Assert.True(perigo.IsOpen);
        janela.Clicar(perigo.Botao("Iniciar"));
        Assert.False(perigo.IsOpen);
        // The product list is locked while the measurement runs.
        Assert.False(produtos.IsEffectivelyEnabled);
        Assert.True(janela.Botao("Parar").IsVisible);

        await janela.Esperar(3.5);
        Assert.True(janela.Botao("Salvar").IsEffectivelyEnabled);

        janela.Clicar("Iniciar");
        janela.Clicar(perigo.Botao("Iniciar"));
        // A new run disables Salvar and offers no Cancelar until it ends.
        Assert.False(janela.Botao("Salvar").IsEffectivelyEnabled);
        Assert.DoesNotContain(Textos(janela), t => t == "Cancelar");
        await janela.Esperar(1);
        Assert.InRange(janela.Achar<VProgressBar>().Value, 10, 90);
        await janela.Esperar(2.5);
        Assert.True(janela.Botao("Salvar").IsEffectivelyEnabled);
        Assert.Contains(Textos(janela), t => t == "180");

        janela.Clicar("Salvar");
        Assert.Equal(180, controlador.Produtos[1].Secoes[1].RpmMaximo);
        secoes.SelectedIndex = 0;
        Tela.Processar(janela);
        // Another section shows an empty bar, and going back shows the saved 180.
        Assert.Equal(0, janela.Achar<VProgressBar>().Value);
        secoes.SelectedIndex = 1;
        Tela.Processar(janela);
        Assert.Contains(Textos(janela), t => t == "180");
    }

    private static string?[] Textos(Window janela) =>
        janela.GetVisualDescendants().OfType<TextBlock>().Where(t => t.IsEffectivelyVisible).Select(t => t.Text).ToArray();
}
