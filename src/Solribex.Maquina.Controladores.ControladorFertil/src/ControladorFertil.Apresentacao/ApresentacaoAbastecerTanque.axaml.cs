using Avalonia.Markup.Xaml;
using Solribex.Apresentacao.Avalonia.Preview;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao.Base;

namespace Solribex.Maquina.Controladores.ControladorFertil.Apresentacao;

/// <summary>
/// Mostra ao usuário a tela de abastecimento - Trabalhos com textos descritivos/informativos
/// </summary>
public partial class ApresentacaoAbastecerTanque : UserControl<ModeloApresentacaoAbastecerTanque, EntradaAbastecerTanque, SaidaAbastecerTanque>
{
}
