using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao.Cadastro;

namespace Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao.Base;

/// <summary>A entrada da tela de abastecimento: o controlador cujos tanques se abastecem.</summary>
public class EntradaAbastecerTanque
{
    public EntradaAbastecerTanque(ModeloControladorFertil controlador) => Controlador = controlador;

    public ModeloControladorFertil Controlador { get; }
}

/// <summary>A saída da tela de abastecimento (nenhum valor).</summary>
public class SaidaAbastecerTanque
{
}
