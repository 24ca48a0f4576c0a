/*
 * Code-behind for a tank capacity view that routes its back button and popups to the presentation
 * model's save and back commands. On load it hands the save popup's open command to the model, so
 * the model can show that popup itself.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Input;
using Solribex.Apresentacao.Avalonia.Preview;
using Solribex.Maquina.Cadastro.ServicoAplicacao.DominioControlador.ModuloFertil.TiposControlador;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao;

namespace Solribex.Maquina.Controladores.ControladorFertil.Apresentacao;

public partial class
    ApresentacaoCapacidadeTanque : UserControl<ModeloApresentacaoCapacidadeTanque, IdentidadeTipoControladorFertil>
{
    public ApresentacaoCapacidadeTanque()
    {
        InitializeComponent();
    }

    protected override void OnLoaded(RoutedEventArgs e)
    {
        base.OnLoaded(e);
        // Done after base.OnLoaded, so the model gets the command only once the view has loaded.
        ModeloApresentacao.ShowPopupSalvar = SalvarPopUp.OpenDialogCommand;
    }

    /// <summary>
    /// Closing the save popup also navigates back.
    /// </summary>
    private void PopupSalvarFechar_OnClick(object? sender, RoutedEventArgs e)
    {
        ModeloApresentacao.ComandoVoltar.Execute(null);
    }

    private void BotaoVoltar_Tapped(object sender, TappedEventArgs e)
    {
        // While saving is enabled, leaving needs confirmation through a popup; otherwise back runs
        // at once.
        if (ModeloApresentacao.IsSalvarEnabled)
            PopupPerguntarSeVoltarSemSalvar.OpenDialogCommand.Execute(null);
        else
            ModeloApresentacao.ComandoVoltar.Execute(null);
    }

    private void PopUpSairSemSalvar(object sender, RoutedEventArgs e) => ModeloApresentacao.ComandoVoltar.Execute(null);

    /// <summary>
    /// This handler only saves; it does not run the back command itself.
    /// </summary>
    private void PopUpSalvarAntesDeVoltar(object sender, RoutedEventArgs e) => ModeloApresentacao.ComandoSalvar.Execute(null);
}
