using Avalonia.Markup.Xaml;
using Solribex.Apresentacao.Avalonia.Preview;

using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao.Cadastro;

namespace Solribex.Maquina.Controladores.ControladorFertil.Apresentacao;

public partial class ApresentacaoTesteCalibracao : UserControl<ModeloApresentacaoTesteCalibracao, ModeloControladorFertil, Void>
{
}
