using System.Linq;
using Avalonia.Headless.XUnit;
using Avalonia.VisualTree;
using Exemplo;
using Solribex.Apresentacao.Avalonia.Inputs.TextBoxTypes.NumericNullTextBoxes;
using Solribex.Apresentacao.Avalonia.PopUp.DialogHostComp;
using Solribex.Maquina.Apresentacao;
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
        Assert.Equal([3000f, 500f, 2500f, 600f, 2000f, 400f], caixas.Select(c => c.ValorNumerico ?? 0));
        Assert.False(janela.Botao("Salvar").IsEffectivelyEnabled);

        janela.Digitar(caixas[2], "1000");
        janela.Digitar(caixas[3], "300");
        Assert.True(janela.Botao("Salvar").IsEffectivelyEnabled);
        var voltas = Navegacao.Historico.Count;
        janela.Clicar("Voltar");
        var popups = janela.GetVisualDescendants().OfType<DialogHost>().ToDictionary(d => d.Name!);
        Assert.True(popups["PopupPerguntarSeVoltarSemSalvar"].IsOpen);
        Assert.Equal(voltas, Navegacao.Historico.Count);

        janela.Clicar(popups["PopupPerguntarSeVoltarSemSalvar"].Botao("Salvar"));
        Assert.False(popups["PopupPerguntarSeVoltarSemSalvar"].IsOpen);
        Assert.Equal((1000f, 300f), (controlador.Produtos[1].CapacidadeTanque, controlador.Produtos[1].AlarmeBaixoNivel));
        Assert.True(popups["SalvarPopUp"].IsOpen);
        janela.Clicar("Fechar");
        Assert.False(popups["SalvarPopUp"].IsOpen);
        Assert.Equal(["Voltar"], Navegacao.Historico.Skip(voltas));
    }
}
