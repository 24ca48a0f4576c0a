using Avalonia;
using Solribex.Apresentacao.Avalonia.Preview;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao.Base;

namespace Solribex.Maquina.Controladores.ControladorFertil.Apresentacao;

public partial class ApresentacaoAbastecerTanque : UserControl<ModeloApresentacaoAbastecerTanque, EntradaAbastecerTanque, SaidaAbastecerTanque>
{
	public static readonly StyledProperty<bool> IsVisibleProperty =
		global::Avalonia.AvaloniaProperty.Register<ApresentacaoAbastecerTanque, bool>(
			nameof(IsVisible),
			defaultValue: false);
}
