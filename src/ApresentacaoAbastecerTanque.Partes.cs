using Avalonia.Controls;

namespace Solribex.Maquina.Controladores.ControladorFertil.Apresentacao;

// As partes da tela ApresentacaoAbastecerTanque escritas em .axaml: o construtor de cada uma carrega o seu .axaml.

/// <summary>O painel do tanque quando há um só produto (ApresentacaoAbastecerTanqueUmProduto.axaml).</summary>
public partial class ApresentacaoAbastecerTanqueUmProduto : UserControl
{
    /// <summary>
    /// Each template use builds a new instance, so every tank gets its own controls.
    /// </summary>
    public ApresentacaoAbastecerTanqueUmProduto() => InitializeComponent();
}

/// <summary>O cartão do tanque e o painel dos itens (ApresentacaoAbastecerTanqueCartao.axaml).</summary>
public partial class ApresentacaoAbastecerTanqueCartao : UserControl
{
    /// <summary>
    /// This is created only to read its CartaoTanque and PainelItensHorizontal resources.
    /// </summary>
    public ApresentacaoAbastecerTanqueCartao() => InitializeComponent();
}

/// <summary>O popup de sucesso do abastecimento (ApresentacaoAbastecerTanqueSucesso.axaml).</summary>
public partial class ApresentacaoAbastecerTanqueSucesso : UserControl
{
    /// <summary>
    /// This is created only to take its first data template for the success popup.
    /// </summary>
    public ApresentacaoAbastecerTanqueSucesso() => InitializeComponent();
}
