namespace Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao.Cadastro;

// As listas de produto e de seção da tela de teste de volume mostram os itens pelo nome.
public partial class ProdutoFertil
{
    /// <summary>
    /// Two products with the same Nome look identical in the lists.
    /// </summary>
    public override string ToString() => Nome;
}

public partial class SecaoFertil
{
    public override string ToString() => Nome;
}
