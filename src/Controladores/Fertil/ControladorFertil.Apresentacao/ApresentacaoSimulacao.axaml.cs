using Avalonia.Controls;
using Avalonia.Layout;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao;


namespace Solribex.Maquina.Controladores.ControladorFertil.Apresentacao;

public partial class ApresentacaoSimulacao : UserControl
{
}
