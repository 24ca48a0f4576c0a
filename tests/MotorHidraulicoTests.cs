using System.Linq;
using Avalonia.Headless.XUnit;
using Exemplo;
using Solribex.Apresentacao.Avalonia.Inputs;
using Solribex.Apresentacao.Avalonia.Inputs.TextBoxTypes.NumericNullTextBoxes;
using Solribex.Apresentacao.Avalonia.PopUp.DialogHostComp;
using Solribex.Maquina.Apresentacao;
using Xunit;

namespace Testes;

public class MotorHidraulicoTests
{
    private static FloatNumericNullTextBox Caixa(Avalonia.Controls.Window janela, string descricao) =>
        janela.Achar<FloatNumericNullTextBox>(c => c.VDescriptionText == descricao);

    [AvaloniaFact]
    public void AvancadoSalvaObtemRestauraEZeraCaixaVazia()
    {
        var controlador = Hospedeiro.CriarControlador();
        var guardada = controlador.Produtos[0].Secoes[0].MotorHidraulico;
        var janela = Tela.Abrir("ApresentacaoConfiguracaoMotorHidraulicoAvancado", controlador);
        var proporcional = Caixa(janela, "Proporcional");

        janela.Digitar(proporcional, "2,5");
        janela.Clicar("Salvar");
        var popup = janela.Achar<DialogHost>();
        Assert.True(popup.IsOpen);
        Assert.Equal(2.5f, guardada.CalibracaoDitherMotor.Proporcional);
        janela.Clicar("Fechar");
        Assert.False(popup.IsOpen);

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

        var reaberta = Tela.Abrir("ApresentacaoConfiguracaoMotorHidraulicoAvancado", controlador);
        Assert.Equal(2.5f, Caixa(reaberta, "Proporcional").ValorNumerico);
    }

    [AvaloniaFact]
    public void BasicoSalvaOsLimitesDaSecaoEscolhida()
    {
        var controlador = Hospedeiro.CriarControlador();
        var janela = Tela.Abrir("ApresentacaoConfiguracaoMotorHidraulico", controlador);
        var (produtos, secoes) = (janela.Achar<VComboBox>(c => c.VDescriptionText == "Produto"), janela.Achar<VComboBox>(c => c.VDescriptionText == "Seção"));
        produtos.SelectedIndex = 1;
        Tela.Processar(janela);
        secoes.SelectedIndex = 1;
        Tela.Processar(janela);

        janela.Digitar(Caixa(janela, "Máximo"), "80");
        janela.Clicar("Salvar");
        var popup = janela.Achar<DialogHost>();
        Assert.True(popup.IsOpen);
        Assert.Equal(80f, controlador.Produtos[1].Secoes[1].MotorHidraulico.Maximo);
        Assert.Equal(0f, controlador.Produtos[1].Secoes[0].MotorHidraulico.Maximo);

        var passos = Navegacao.Historico.Count;
        janela.Clicar("Fechar");
        Assert.False(popup.IsOpen);
        Assert.Equal(["Voltar"], Navegacao.Historico.Skip(passos));
    }
}
