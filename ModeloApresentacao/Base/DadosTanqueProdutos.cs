namespace Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao.Base;

/// <summary>Os dados do tanque de um produto na tela de abastecimento.</summary>
public partial class DadosTanqueProdutos : ModeloBase
{
}
