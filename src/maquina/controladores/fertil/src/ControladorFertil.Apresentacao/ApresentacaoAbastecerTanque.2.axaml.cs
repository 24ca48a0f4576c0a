using Avalonia.Controls;
using Avalonia.Interactivity;
using Solribex.Apresentacao.Avalonia.Preview;

namespace Solribex.Maquina.Controladores.ControladorFertil.Apresentacao;

public partial class ApresentacaoAbastecerTanque : UserControl<ModeloApresentacao.ModeloApresentacaoAbastecerTanque, ModeloApresentacao.Base.EntradaAbastecerTanque, ModeloApresentacao.Base.SaidaAbastecerTanque>
{
}
