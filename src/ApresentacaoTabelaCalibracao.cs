/*
 * Avalonia user control, declared partial so its markup-generated half can supply the view, typed
 * through a generic base over ModeloApresentacaoTabelaCalibracao and EntradaTabelaCalibracao.
 */
using Avalonia.Controls;
using Solribex.Apresentacao.Avalonia.Preview;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao.Base;

namespace Solribex.Maquina.Controladores.ControladorFertil.Apresentacao;

public partial class ApresentacaoTabelaCalibracao : UserControl<ModeloApresentacaoTabelaCalibracao, EntradaTabelaCalibracao, Void>
{
	public ApresentacaoTabelaCalibracao()
	{
		// Loads the controls declared in markup, so they exist only after this call.
		InitializeComponent();
	}
}
