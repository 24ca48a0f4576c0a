using System.Linq;
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Exemplo;
using Solribex.Apresentacao.Avalonia.Inputs;
using Solribex.Apresentacao.Avalonia.Inputs.TextBoxTypes.NumericTextBoxes;
using Solribex.Apresentacao.Avalonia.PopUp.DialogHostComp;
using Solribex.Maquina.Apresentacao;
using Xunit;

namespace Testes;

public class ControleTests
{
    [AvaloniaFact]
    public void SalvaOsGirosDoProdutoEscolhido()
    {
        var controlador = Hospedeiro.CriarControlador();
        var janela = Tela.Abrir("ApresentacaoConfiguracaoControlador", controlador);
        var produtos = janela.Achar<VComboBox>();
        Assert.Equal(["Ureia", "MAP", "KCl"], produtos.Items.Cast<dynamic>().Select(p => (string)p.Nome));
        var giros = janela.Achar<UnsignedIntegerNumericTextBox>(c => c.Name == "TextBoxGirosNoTesteDoMotor");
        // Salvar stays disabled until a value has been edited.
        Assert.False(janela.Botao("Salvar").IsEffectivelyEnabled);

        produtos.SelectedIndex = 2;
        Tela.Processar(janela);
        // KCl starts with 15 test turns.
        Assert.Equal(15u, giros.ValorNumerico);
        janela.Digitar(giros, "33");
        Assert.True(janela.Botao("Salvar").IsEffectivelyEnabled);

        janela.Clicar("Salvar");
        var popup = janela.Achar<DialogHost>();
        Assert.True(popup.IsOpen);
        Assert.Equal(33u, controlador.Produtos[2].GirosNoTesteDoMotor);
        janela.Clicar("Fechar");
        Assert.False(popup.IsOpen);

        // Switching to another product and back reloads the box from the controller. This proves
        // the 33 was stored, not just left in the box.
        produtos.SelectedIndex = 0;
        Tela.Processar(janela);
        produtos.SelectedIndex = 2;
        Tela.Processar(janela);
        Assert.Equal(33u, giros.ValorNumerico);

        janela.Clicar("Voltar");
        // Voltar is recorded in the shared navigation history.
        Assert.Equal("Voltar", Navegacao.Historico.Last());
    }
}
