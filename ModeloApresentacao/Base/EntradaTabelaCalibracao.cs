using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao.Cadastro;

namespace Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao.Base;

/// <summary>A entrada da tabela de calibração: o produto cujas coletas ela mostra (o ativo, como na calibração).</summary>
public class EntradaTabelaCalibracao
{
    public EntradaTabelaCalibracao(ModeloControladorFertil controlador) => Produto = ModeloApresentacaoCalibracaoBase.ProdutoAtivo(controlador);

    public ProdutoFertil Produto { get; }
}
