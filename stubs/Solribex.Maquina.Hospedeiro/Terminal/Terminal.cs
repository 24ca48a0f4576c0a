// Stand-in do programa hospedeiro: a configuração descarregada no terminal (a calibração ativa) e a tela de
// informações do produto, para onde a tela de calibração volta.
using Avalonia.Controls;

namespace Solribex.Maquina.Apresentacao.ModeloApresentacao.Indicacoes;

public static class Terminal
{
    private static readonly ConfiguracaoDescarregada Configuracao = new();

    /// <summary>A configuração da máquina descarregada no terminal.</summary>
    public static ConfiguracaoDescarregada Descarregada() => Configuracao;
}

public class ConfiguracaoDescarregada
{
    public CalibracaoCialde CalibracaoCialde { get; } = new();
}

public class CalibracaoCialde
{
    /// <summary>O índice do produto cuja calibração está ativa (-1 = nenhum).</summary>
    public int Ativo { get; set; } = -1;
}

/// <summary>A tela de informações dos produtos (de um produto, dado o seu índice).</summary>
public class ApresentacaoInformacoesProduto : UserControl
{
    public ApresentacaoInformacoesProduto() { }

    public ApresentacaoInformacoesProduto(int produto) => Produto = produto;

    public int? Produto { get; }

    public override string ToString() => Produto is null ? nameof(ApresentacaoInformacoesProduto) : $"{nameof(ApresentacaoInformacoesProduto)}({Produto})";
}
