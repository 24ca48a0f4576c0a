/*
 * Wires a save popup into the hydraulic motor configuration view: the constructor keeps the given
 * dialog host, loading passes its open command to the view model, and the close button routes to
 * the view model's back command.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using System;
using Solribex.Apresentacao.Avalonia.Preview;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao;
using Solribex.Maquina.Cadastro.ServicoAplicacao.DominioControlador.ModuloFertil.TiposControlador;
using Solribex.Apresentacao.Avalonia.PopUp.DialogHostComp;

namespace Solribex.Maquina.Controladores.ControladorFertil.Apresentacao;

public partial class ApresentacaoConfiguracaoMotorHidraulico : UserControl<ModeloApresentacaoConfiguracaoMotorHidraulico, IdentidadeTipoControladorFertil, Void>
{
    protected ApresentacaoConfiguracaoMotorHidraulico(DialogHost salvarPopUp)
    {
        SalvarPopUp = salvarPopUp;
    }

    protected override void OnLoaded(RoutedEventArgs e)
    {
        base.OnLoaded(e);
        // The view model gets the dialog host's open command, so it can open the save popup
        // without holding the control.
        ModeloApresentacao.ShowPopupSalvar = SalvarPopUp.OpenDialogCommand;
    }

    /// <summary>
    /// Closing runs the view model's back command with a null parameter.
    /// </summary>
    private void FecharPopUp_OnClick(object sender, RoutedEventArgs e) => ModeloApresentacao.ComandoVoltar.Execute(null);
}
