/*
 * Drives the tank capacity and tank filling screens. Edited capacity and low-level alarm must
 * reach the product model, filling must add the typed amounts to the selected tanks only, and
 * leaving with unsaved edits must ask first. Progress bars are read as level in percent of
 * capacity. Navigation is checked by how many entries are added to Navegacao.Historico.
 */
using System.Linq;
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Avalonia.Media;
using Avalonia.VisualTree;
using Exemplo;
using Solribex.Apresentacao.Avalonia.Inputs.TextBoxTypes.NumericNullTextBoxes;
using Solribex.Apresentacao.Avalonia.PopUp.DialogHostComp;
using Solribex.Maquina.Apresentacao;
using Avalonia.Controls.Primitives;
using Solribex.Apresentacao.Avalonia.ProgressBars;
using Solribex.Maquina.Controladores.ControladorFertil.Apresentacao;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao;
using Xunit;

namespace Testes;

public class TanqueTests
{
    [AvaloniaFact]
    public void CapacidadeSalvaCapacidadeEAlarmeEVolta()
    {
        var controlador = Hospedeiro.CriarControlador();
        var janela = Tela.Abrir("ApresentacaoCapacidadeTanque", controlador);
        var caixas = janela.GetVisualDescendants().OfType<FloatNumericNullTextBox>().ToList();
        // The boxes come in capacity and alarm pairs, one pair per product.
        Assert.Equal([3000f, 500f, 2500f, 600f, 2000f, 400f], caixas.Select(c => c.ValorNumerico ?? 0));
        // Salvar stays disabled until a value is edited.
        Assert.False(janela.Botao("Salvar").IsEffectivelyEnabled);

        janela.Digitar(caixas[2], "1000");
        janela.Digitar(caixas[3], "300");
        Assert.True(janela.Botao("Salvar").IsEffectivelyEnabled);
        var passos = Navegacao.Historico.Count;
        janela.Clicar("Voltar");
        // Dialogs are keyed by Name, so each DialogHost here needs a distinct, non-null name or
        // ToDictionary throws.
        var popups = janela.GetVisualDescendants().OfType<DialogHost>().ToDictionary(d => d.Name!);
        Assert.True(popups["PopupPerguntarSeVoltarSemSalvar"].IsOpen);
        // With unsaved edits, Voltar only asks. The unchanged history count shows that no
        // navigation has happened yet.
        Assert.Equal(passos, Navegacao.Historico.Count);

        janela.Clicar(popups["PopupPerguntarSeVoltarSemSalvar"].Botao("Salvar"));
        Assert.False(popups["PopupPerguntarSeVoltarSemSalvar"].IsOpen);
        Assert.Equal((1000f, 300f), (controlador.Produtos[1].CapacidadeTanque, controlador.Produtos[1].AlarmeBaixoNivel));
        Assert.True(popups["SalvarPopUp"].IsOpen);
        janela.Clicar("Fechar");
        Assert.False(popups["SalvarPopUp"].IsOpen);
        // Exactly one Voltar entry is added, after the save and the closing of the success dialog.
        Assert.Equal(["Voltar"], Navegacao.Historico.Skip(passos));

        // O abastecimento, aberto depois, mede o tanque do MAP (400 kg) pela nova capacidade e pelo novo alarme.
        var abastecer = Tela.Abrir("ApresentacaoAbastecerTanque", controlador);
        // 400 kg in a 1000 kg tank is 40 %. With the alarm now at 300 kg, the tank is not flagged
        // low.
        Assert.Equal(40d, System.Math.Round(abastecer.GetVisualDescendants().OfType<VProgressBar>().ElementAt(1).Value));
        Assert.False(((ModeloApresentacaoAbastecerTanque)abastecer.Achar<ApresentacaoAbastecerTanque>().DataContext!).ProdutosTanque[1].NivelBaixo);
    }

    [AvaloniaFact]
    public void AbasteceOsTanquesSelecionados()
    {
        var controlador = Hospedeiro.CriarControlador();
        var janela = Tela.Abrir("ApresentacaoAbastecerTanque", controlador);
        // Each product card is a ToggleButton, so three products give three cards.
        var cartoes = janela.GetVisualDescendants().OfType<ToggleButton>().ToList();
        Assert.Equal(3, cartoes.Count);
        // The starting levels are 1800 of 3000, 400 of 2500 and 1200 of 2000.
        Assert.Equal([60d, 16d, 60d], janela.GetVisualDescendants().OfType<VProgressBar>().Select(b => System.Math.Round(b.Value)));
        // Abastecer is disabled while no card is selected.
        Assert.False(janela.Botao("Abastecer").IsEffectivelyEnabled);

        janela.Clicar(cartoes[0]);
        janela.Clicar(cartoes[1]);
        Assert.Equal(Color.Parse("#43B6DB"), ((ISolidColorBrush)cartoes[0].Achar<Border>(b => b.Name == "mainBorder").Background!).Color);
        // The amount boxes belong to the two selected cards, in card order.
        var caixas = janela.GetVisualDescendants().OfType<FloatNumericNullTextBox>().ToList();
        janela.Digitar(caixas[0], "300");
        janela.Digitar(caixas[1], "1000");
        Assert.True(janela.Botao("Abastecer").IsEffectivelyEnabled);
        janela.Clicar("Abastecer");
        // 1800 + 300 = 2100 and 400 + 1000 = 1400. The unselected third tank stays at 1200.
        Assert.Equal([2100f, 1400f, 1200f], controlador.Produtos.Select(p => p.NivelTanque));
        // 2100 / 3000 = 70 % and 1400 / 2500 = 56 %.
        Assert.Equal([70d, 56d, 60d], janela.GetVisualDescendants().OfType<VProgressBar>().Select(b => System.Math.Round(b.Value)));
        var popups = janela.GetVisualDescendants().OfType<DialogHost>().ToDictionary(d => d.Name!);
        Assert.True(popups["AbastecerPopUp"].IsOpen);
        janela.Clicar("Fechar");
        Assert.False(popups["AbastecerPopUp"].IsOpen);

        janela.Digitar(caixas[0], "5");
        var passos = Navegacao.Historico.Count;
        janela.Clicar("Voltar");
        Assert.True(popups["PopupPerguntarSeVoltarSemSalvar"].IsOpen);
        // Answering Não still navigates back exactly once.
        janela.Clicar(popups["PopupPerguntarSeVoltarSemSalvar"].Botao("Não"));
        Assert.False(popups["PopupPerguntarSeVoltarSemSalvar"].IsOpen);
        Assert.Equal(["Voltar"], Navegacao.Historico.Skip(passos));
    }

    [AvaloniaFact]
    public void UmTanqueMostraOPainelLargoEAbastece()
    {
        var controlador = Hospedeiro.CriarControlador(1);
        var janela = Tela.Abrir("ApresentacaoAbastecerTanque", controlador);
        Assert.Single(janela.GetVisualDescendants().OfType<ApresentacaoAbastecerTanqueUmProduto>());
        Assert.Empty(janela.GetVisualDescendants().OfType<ToggleButton>());
        Assert.NotNull(janela.Achar<VProgressBar>().BorderBrush);

        // Sem cartão a selecionar, o único tanque é o que se abastece.
        janela.Digitar(janela.Achar<FloatNumericNullTextBox>(), "500");
        Assert.True(janela.Botao("Abastecer").IsEffectivelyEnabled);
        janela.Clicar("Abastecer");
        // 1800 + 500 = 2300 kg, which the bar shows as 2300 / 3000, about 76.667 %.
        Assert.Equal(2300f, controlador.Produtos[0].NivelTanque);
        Assert.Equal(2300d / 3000 * 100, janela.Achar<VProgressBar>().Value, 3);
    }
}
