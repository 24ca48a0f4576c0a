using System.Linq;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao.Cadastro;

namespace Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao.Base;

/// <summary>A entrada da tabela de calibração: o produto cujas coletas ela mostra (o primeiro do controlador).</summary>
public class EntradaTabelaCalibracao
{
    public EntradaTabelaCalibracao(ModeloControladorFertil controlador) => Produto = controlador.Produtos.First();

    public ProdutoFertil Produto { get; }
}
