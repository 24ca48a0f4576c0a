/*
 * Wires the calibration-test view's events to its presentation model. Loading subscribes to the
 * start-test dialog's closing event, whose handler clears the running-test flag, and detaching
 * removes that handler and stops the progress bar. Button handlers forward to model commands.
 */
using Solribex.Apresentacao.Avalonia.Preview;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao.Cadastro;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.LogicalTree;
using Solribex.Apresentacao.Avalonia.Buttons;
using Solribex.Apresentacao.Avalonia.PopUp.DialogHostComp;
using Solribex.Apresentacao.Avalonia.ProgressBars;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao;


namespace Solribex.Maquina.Controladores.ControladorFertil.Apresentacao;

public partial class ApresentacaoTesteCalibracao : UserControl<ModeloApresentacaoTesteCalibracao, ModeloControladorFertil, Void>
{
    protected override void OnLoaded(RoutedEventArgs e)
    {
        base.OnLoaded(e);
        // Removed again on detach, so the dialog does not keep calling into a view that has left
        // the tree.
        IniciarTestePopup.DialogClosing += HabilitarBotoes;
    }
    protected override void OnDetachedFromLogicalTree(LogicalTreeAttachmentEventArgs e)
    {
        base.OnDetachedFromLogicalTree(e);
        IniciarTestePopup.DialogClosing -= HabilitarBotoes;
        ProgressBar.StopCommand.Execute(null);
    }

    private void PararButton_Click(object sender, RoutedEventArgs e)
    {
        ModeloApresentacao.ComandoPararTesteFertilPeso.Execute(null);
        // The progress bar is stopped here along with the model's stop command.
        ProgressBar.StopCommand.Execute(null);
    }

    private void PopUpPerigoIniciar_Click(object sender, RoutedEventArgs e)
    {
        IniciarTestePopup.OpenDialogCommand.Execute(null);
    }

    private void SaveButton_Click(object sender, RoutedEventArgs e)
    {
        ModeloApresentacao.ComandoSalvarNovaCalibracao.Execute(null);
    }

    private void HabilitarBotoes(object? sender, DialogClosingEventArgs e)
    {
        // Runs on any closing of the dialog, whatever its result, because the event arguments are
        // ignored.
        ModeloApresentacao.TesteEmAndamento = false;
    }

    private void NovoTesteClick(object? sender, RoutedEventArgs e)
    {
        ModeloApresentacao.ComandoLimpar.Execute(null);
    }
}
