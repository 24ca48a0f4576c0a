using System.Linq;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Avalonia.VisualTree;
using Exemplo;
using Solribex.Apresentacao.Avalonia.Inputs;
using Solribex.Apresentacao.Avalonia.Inputs.TextBoxTypes;
using Solribex.Apresentacao.Avalonia.Inputs.TextBoxTypes.NumericNullTextBoxes;
using Solribex.Apresentacao.Avalonia.PopUp.DialogHostComp;
using Solribex.Maquina.Apresentacao;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao;
using Xunit;

namespace Testes;

public class MotorHidraulicoTests
{
    /// <summary>
    /// Boxes are found by their description text, so renaming a label breaks the lookup.
    /// </summary>
    private static FloatNumericNullTextBox Caixa(Avalonia.Controls.Window janela, string descricao) =>
        janela.Achar<FloatNumericNullTextBox>(c => c.VDescriptionText == descricao);

    /// <summary>Escolhe produto e seção nos seletores da tela, que devolve.</summary>
    private static (VComboBox, VComboBox) Escolher(Avalonia.Controls.Window janela, int produto, int secao)
    {
        // Each selection is processed before the next one, so the section list reflects the chosen
        // product before its index is set.
        var (produtos, secoes) = (janela.Achar<VComboBox>(c => c.VDescriptionText == "Produto"), janela.Achar<VComboBox>(c => c.VDescriptionText == "Seção"));
        produtos.SelectedIndex = produto;
        Tela.Processar(janela);
        secoes.SelectedIndex = secao;
        Tela.Processar(janela);
        return (produtos, secoes);
    }

    [AvaloniaFact]
    public void AvancadoObtemSalvaRestauraEZeraCaixaVazia()
    {
        var controlador = Hospedeiro.CriarControlador();
        // This is captured before the screen opens, so the later assert shows Salvar writes into
        // this same object.
        var guardada = controlador.Produtos[0].Secoes[1].MotorHidraulico;
        var janela = Tela.Abrir("ApresentacaoConfiguracaoMotorHidraulicoAvancado", controlador);
        var proporcional = Caixa(janela, "Proporcional");
        // Cada caixa tem a altura que a tela lhe dá: todas ficam acima dos botões do rodapé.
        var rodape = janela.Botao("Obter").TranslatePoint(default, janela)!.Value.Y;
        Assert.All(janela.GetVisualDescendants().OfType<TextBoxProperties>(), c => Assert.True(c.TranslatePoint(new Point(0, c.Bounds.Height), janela)!.Value.Y < rodape));

        // O motor da seção 3 do KCl não responde: Obter fica desabilitado e o aviso aparece. Obter prende a seção escolhida até Salvar.
        var aviso = janela.GetVisualDescendants().OfType<TextBlock>().Single(t => t.Text == "Eletrônica Desconectada");
        Escolher(janela, 2, 2);
        Assert.False(janela.Botao("Obter").IsEffectivelyEnabled);
        Assert.True(aviso.IsEffectivelyVisible);
        var (produtos, secoes) = Escolher(janela, 0, 1);
        Assert.False(aviso.IsEffectivelyVisible);
        janela.Clicar("Obter");
        // While Obter holds a section, both selectors stay disabled until the save popup is
        // closed.
        Assert.False(produtos.IsEffectivelyEnabled || secoes.IsEffectivelyEnabled);
        janela.Digitar(proporcional, "2.5");
        janela.Clicar("Salvar");
        var popup = janela.Achar<DialogHost>();
        Assert.True(popup.IsOpen);
        Assert.Equal(2.5f, guardada.CalibracaoDitherMotor.Proporcional);
        janela.Clicar("Fechar");
        Assert.False(popup.IsOpen);
        Assert.True(produtos.IsEffectivelyEnabled && secoes.IsEffectivelyEnabled);

        // An empty box reads null while it has focus. It becomes 0 only when focus moves to
        // another box.
        janela.Digitar(proporcional, "");
        Assert.Null(proporcional.ValorNumerico);
        janela.Clicar(Caixa(janela, "Zona morta"));
        Assert.Equal(0f, proporcional.ValorNumerico);
        janela.Clicar("Obter");
        Assert.Equal(2.5f, proporcional.ValorNumerico);

        // Alterar grava no controlador; Restaurar traz o guardado, Obter o do controlador; Voltar reinicia a eletrônica.
        janela.Digitar(proporcional, "7");
        janela.Clicar("Alterar");
        janela.Digitar(proporcional, "9");
        janela.Clicar("Restaurar");
        Assert.Equal(2.5f, proporcional.ValorNumerico);
        janela.Clicar("Obter");
        Assert.Equal(7f, proporcional.ValorNumerico);
        janela.Clicar("Voltar");
        Assert.Equal("Voltar", Navegacao.Historico.Last());

        // A newly opened screen shows the stored 2.5, not the 7 sent by Alterar.
        var reaberta = Tela.Abrir("ApresentacaoConfiguracaoMotorHidraulicoAvancado", controlador);
        Escolher(reaberta, 0, 1);
        Assert.Equal(2.5f, Caixa(reaberta, "Proporcional").ValorNumerico);
    }

    [AvaloniaFact]
    public void BasicoSalvaOsLimitesDaSecaoEscolhida()
    {
        var controlador = Hospedeiro.CriarControlador();
        var janela = Tela.Abrir("ApresentacaoConfiguracaoMotorHidraulico", controlador);
        Escolher(janela, 1, 1);

        janela.Digitar(Caixa(janela, "Máximo"), "80");
        // An empty Mínimo is saved as 0.
        janela.Digitar(Caixa(janela, "Mínimo"), "");
        janela.Clicar("Salvar");
        var popup = janela.Achar<DialogHost>();
        Assert.True(popup.IsOpen);
        Assert.Equal(80f, controlador.Produtos[1].Secoes[1].MotorHidraulico.Maximo);
        Assert.Equal(0f, controlador.Produtos[1].Secoes[1].MotorHidraulico.Minimo);
        // Saving touches only the chosen section (MAP, section 1). Section 0 keeps 0.
        Assert.Equal(0f, controlador.Produtos[1].Secoes[0].MotorHidraulico.Maximo);

        // Closing the success popup adds exactly one "Voltar" step.
        var passos = Navegacao.Historico.Count;
        janela.Clicar("Fechar");
        Assert.False(popup.IsOpen);
        Assert.Equal(["Voltar"], Navegacao.Historico.Skip(passos));
    }

    [AvaloniaFact]
    public void OutroProdutoMostraOsValoresDaSuaSecaoDeMesmoNome()
    {
        var controlador = Hospedeiro.CriarControlador();
        controlador.Produtos[1].Secoes[0].MotorHidraulico.Maximo = 30;
        // Setting Produto reloads the limits from MAP's section of the same name, so the 5 set
        // before it is replaced by 30.
        var modelo = new ModeloApresentacaoConfiguracaoMotorHidraulico(controlador.Identidade) { Maximo = 5 };
        modelo.Produto = "MAP";
        Assert.Equal(30f, modelo.Maximo);
    }
}
