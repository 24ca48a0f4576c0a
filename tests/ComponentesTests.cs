using System.Collections.Generic;
using System.Linq;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Avalonia.Interactivity;
using Avalonia.Media;
using Avalonia.VisualTree;
using Exemplo;
using Solribex.Apresentacao.Avalonia.Expanders;
using Solribex.Apresentacao.Avalonia.ProgressBars;
using Xunit;

namespace Testes;

/// <summary>Os componentes de status abertos como o exemplo os abre, ligados ao controlador de exemplo.</summary>
public class ComponentesTests
{
    /// <summary>
    /// Eventos records the names "Expanded" and "Unexpanded" in the order the component raises
    /// them, so Last() is the most recent one.
    /// </summary>
    private sealed record Componente(Window Janela, InfoStatusPanel Painel, List<string> Eventos)
    {
        public TextBlock Texto(string texto) => Janela.Achar<TextBlock>(t => t.Text == texto);

        /// <summary>
        /// This assumes each dose text sits directly inside a Border that carries the deviation
        /// colour; a different layout breaks the cast.
        /// </summary>
        public IBrush? Fundo(string dose) => ((Border)Texto(dose).Parent!).Background;

        /// <summary>Os textos da página que o carrossel mostra.</summary>
        public IEnumerable<string?> Tempos() => ((Visual)Janela.Achar<Carousel>().SelectedItem!).GetVisualDescendants().OfType<TextBlock>().Select(t => t.Text);

        /// <summary>
        /// Only visible bars count, so pages the carousel hides are left out. Values are rounded to
        /// whole numbers before comparing.
        /// </summary>
        public IEnumerable<double> Barras() => Janela.GetVisualDescendants().OfType<VProgressBar>().Where(b => b.IsEffectivelyVisible).Select(b => System.Math.Round(b.Value));

        /// <summary>Um toque no painel fechado o abre; nas páginas, passa à próxima (confere cada título); no cabeçalho, o fecha.</summary>
        public void Expandir()
        {
            Janela.Clicar(Painel);
            Assert.True(Painel.IsExpanded);
            Assert.Equal("Expanded", Eventos.Last());
        }

        public void Paginas(params string[] titulos)
        {
            foreach (var titulo in titulos)
            {
                // Each click moves the carousel forward one page, so the titles must be given in
                // the order the pages cycle.
                Janela.Clicar(Janela.Achar<Carousel>());
                Assert.Equal(titulo, Painel.VTitleText);
            }
        }

        public void Fechar()
        {
            Janela.Clicar(Janela.Achar<TextBlock>(t => t.Name == "PART_Titulo"));
            Assert.False(Painel.IsExpanded);
            Assert.Equal("Unexpanded", Eventos.Last());
        }
    }

    private static Componente Abrir(string nome, Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao.Cadastro.ModeloControladorFertil controlador)
    {
        var janela = Tela.Abrir(nome, controlador);
        var eventos = new List<string>();
        var componente = janela.Content!;
        // The events are hooked by reflection because the content is only known by name. GetEvent
        // gives null, and the ! fails, if the component lacks either event.
        foreach (var evento in new[] { "Expanded", "Unexpanded" })
            componente.GetType().GetEvent(evento)!.AddEventHandler(componente, new System.EventHandler<RoutedEventArgs>((_, _) => eventos.Add(evento)));
        var painel = janela.Achar<InfoStatusPanel>();
        Assert.NotNull(painel.VIcon);
        return new Componente(janela, painel, eventos);
    }

    /// <summary>
    /// These are the converter's deviation bands, as ConvertersTests shows: green up to ±5 %,
    /// yellow up to ±10 %, red beyond that.
    /// </summary>
    private static readonly Color Verde = Color.Parse("#76FD9E"), Amarelo = Color.Parse("#ffc140"), Vermelho = Color.Parse("#FF575D");

    private static Color Cor(IBrush? pincel) => ((ISolidColorBrush)pincel!).Color;

    [AvaloniaFact]
    public void DoseFertil1PMostraOPrimeiroProdutoESuasMudancas()
    {
        var controlador = Hospedeiro.CriarControlador();
        var c = Abrir("InfoDoseFertil1P", controlador);
        c.Expandir();
        Assert.Equal("Dose kg/ha", c.Painel.VTitleText);
        c.Texto("Ureia");
        // 152 against the Ureia's 150 kg/ha is +1.3 %, which is green.
        Assert.Equal(Verde, Cor(c.Fundo("152.00")));
        Assert.Equal([60d], c.Barras());

        controlador.Produtos[0].DoseReal = 170;
        controlador.Produtos[0].NivelTanque = 300;
        Tela.Processar(c.Janela);
        // 170 against 150 is +13.3 %, which is red. Tela.Processar first flushes the bindings so
        // the new values reach the view.
        Assert.Equal(Vermelho, Cor(c.Fundo("170.00")));
        Assert.Equal([10d], c.Barras());
        c.Fechar();
    }

    [AvaloniaFact]
    public void DoseFertil3PColoreAsDosesPeloDesvio()
    {
        var c = Abrir("InfoDoseFertil3P", Hospedeiro.CriarControlador());
        c.Expandir();
        Assert.Equal("Doses kg/ha", c.Painel.VTitleText);
        // MAP 215 against 200 is +7.5 %, which is yellow.
        Assert.Equal([Verde, Amarelo, Vermelho], new[] { "152.00", "215.00", "80.00" }.Select(d => Cor(c.Fundo(d))));
        c.Paginas("RPM", "Tanque");
        Assert.Equal([60d, 16d, 60d], c.Barras());
        c.Paginas("Doses kg/ha");
        c.Fechar();
    }

    [AvaloniaFact]
    public void DoseFertil2PPassaPelasPaginasDosDoisProdutos()
    {
        var c = Abrir("InfoDoseFertil2P", Hospedeiro.CriarControlador(2));
        c.Expandir();
        c.Texto("MAP");
        c.Paginas("RPM", "Tanque");
        Assert.Equal([60d, 16d], c.Barras());
        c.Paginas("Doses kg/ha");
        c.Fechar();
    }

    [AvaloniaFact]
    public void MetaFertil3PMostraDosesTeoricaEReal()
    {
        var c = Abrir("InfoMetaFertil3P", Hospedeiro.CriarControlador());
        c.Expandir();
        Assert.Equal("Doses", c.Painel.VTitleText);
        c.Texto("200.00");
        Assert.Equal(Amarelo, Cor(c.Fundo("215.00")));
        c.Paginas("Tanque");
        Assert.Equal([60d, 16d, 60d], c.Barras());
        c.Paginas("Doses");
        c.Fechar();
    }

    [AvaloniaFact]
    public void TempoFertilAbertoPassaPelosQuatroPeriodos()
    {
        var c = Abrir("InfoTempoFertil", Hospedeiro.CriarControlador());
        // This component opens already expanded, so no Expandir call is needed. The four periods
        // cycle back to "Atual".
        Assert.True(c.Painel.IsExpanded);
        Assert.Equal(["01:02:05", "00:10:10", "00:01:35"], c.Tempos());
        c.Paginas("Do dia");
        Assert.Equal(["05:35:30", "00:45:45", "00:20:10"], c.Tempos());
        c.Paginas("Dispositivo");
        // Hours are neither wrapped at 24 nor limited to two digits.
        Assert.Equal(["342:56:07", "27:26:05", "12:00:10"], c.Tempos());
        c.Paginas("Trabalho");
        Assert.Equal(["12:34:56", "01:30:00", "00:43:01"], c.Tempos());
        c.Paginas("Atual");
        Assert.Equal(["01:02:05", "00:10:10", "00:01:35"], c.Tempos());
        c.Fechar();
    }
}
