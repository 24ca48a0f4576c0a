/*
 * Code-behind view that gives the save popup's open command to its view model once loaded, so the
 * model can open that dialog itself.
 */
using Avalonia.Interactivity;
using Solribex.Apresentacao.Avalonia.Preview;
using Solribex.Maquina.Cadastro.ServicoAplicacao.DominioControlador.ModuloFertil.TiposControlador;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao;

namespace Solribex.Maquina.Controladores.ControladorFertil.Apresentacao;

public partial class ApresentacaoConfiguracaoControlador : UserControl<ModeloApresentacaoConfiguracaoControlador, IdentidadeTipoControladorFertil, Void>
{
    public ApresentacaoConfiguracaoControlador()
    {
        InitializeComponent();
    }

    protected override void OnLoaded(RoutedEventArgs e)
    {
        base.OnLoaded(e);
        // The view model must already be set when the control loads, or this assignment throws a
        // NullReferenceException.
        ModeloApresentacao!.ShowPopupSalvar = SalvarPopUp.OpenDialogCommand;
    }
}
