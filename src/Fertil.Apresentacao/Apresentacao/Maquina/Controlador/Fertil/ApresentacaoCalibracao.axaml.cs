using Solribex.Apresentacao.Avalonia;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao;

using Avalonia.Controls;
using Avalonia.Threading;

namespace Solribex.Maquina.Controladores.ControladorFertil.Apresentacao;

public partial class ApresentacaoCalibracao : UserControl
{
}
