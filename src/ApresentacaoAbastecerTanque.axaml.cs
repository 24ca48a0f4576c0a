/*
 * Drives the tank-filling screen by linking its view-model to popups and tap handlers. On load, it
 * hands the view-model the filling popup's open command. Tapping a tank recomputes whether filling
 * is enabled. The back button asks for confirmation only when a product has a positive kg entry,
 * and the popup's answers either go back or run the fill command.
 */
using System.Linq;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Input;
using Avalonia.Markup.Xaml;
using Solribex.Apresentacao.Avalonia.Buttons;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao.Base;
using Solribex.Apresentacao.Avalonia.Preview;
using Solribex.Apresentacao.Avalonia.PopUp.DialogHostComp;

namespace Solribex.Maquina.Controladores.ControladorFertil.Apresentacao
{
    /// <summary>
    /// Mostra ao usuário a tela de abastecimento - Trabalhos com textos descritivos/informativos
    /// </summary>
    public partial class ApresentacaoAbastecerTanque : UserControl<ModeloApresentacaoAbastecerTanque, EntradaAbastecerTanque, SaidaAbastecerTanque>
    {
        public ApresentacaoAbastecerTanque()
        {
            AvaloniaXamlLoader.Load(this);
            InitializeComponent();
        }

        protected override void OnLoaded(RoutedEventArgs e)
        {
            base.OnLoaded(e);
            // Lets the view-model open the filling dialog itself through ShowPopupAbastecer.
            ModeloApresentacao.ShowPopupAbastecer = AbastecerPopUp.OpenDialogCommand;
        }

        private void SelecionarTanque_Tapped(object sender, TappedEventArgs e)
        {
            // Stops at the first selected product. An empty list or no selection leaves filling
            // disabled.
            for (int i = 0; i < ModeloApresentacao.ProdutosTanque.Count; i++)
            {
                if (ModeloApresentacao.ProdutosTanque[i].Selecionado)
                {
                    ModeloApresentacao.HabilitarAbastecer = true;
                    return;
                }
            }
            ModeloApresentacao.HabilitarAbastecer = false;
        }

        private void BotaoVoltar_Tapped(object sender, TappedEventArgs e)
        {
            // Only an entry that has a value above zero counts as unsaved, so an entry of 0 kg or
            // no value goes straight back.
            if (ModeloApresentacao.ProdutosTanque.Any(p => p.EntradaAbastecimentoKg.HasValue && p.EntradaAbastecimentoKg.Value > 0))
            {
                PopupPerguntarSeVoltarSemSalvar.OpenDialogCommand.Execute(null);
            }
            else
                ModeloApresentacao.ComandoVoltar.Execute(null);
        }

        private void PopUpSairSemSalvar(object sender, RoutedEventArgs e) => ModeloApresentacao.ComandoVoltar.Execute(null);

        /// <summary>
        /// Saving before leaving runs the fill command, not the back command.
        /// </summary>
        private void PopUpSalvarAntesDeVoltar(object sender, RoutedEventArgs e) => ModeloApresentacao.ComandoAbastecer.Execute(null);
    }
}
