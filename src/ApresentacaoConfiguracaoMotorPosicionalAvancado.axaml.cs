/*
 * Code-behind for a settings view whose presentation model opens a save dialog. The public
 * constructor builds the view and sets the dialog's content template. On load, the dialog's open
 * command is handed to the model. Closing runs the model's back command, and empty numeric boxes
 * get zero on a focus change.
 */
using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.Interactivity;
using Solribex.Apresentacao.Avalonia;
using Solribex.Apresentacao.Avalonia.Inputs.TextBoxTypes.NumericNullTextBoxes;
using Solribex.Apresentacao.Avalonia.PopUp.DialogHostComp;
using Solribex.Apresentacao.Avalonia.Preview;
using Solribex.Maquina.Cadastro.ServicoAplicacao.DominioControlador.ModuloFertil.TiposControlador;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao;

namespace Solribex.Maquina.Controladores.ControladorFertil.Apresentacao;

public partial class ApresentacaoConfiguracaoMotorPosicionalAvancado : UserControl<
    ModeloApresentacaoConfiguracaoMotorPosicionalAvancado, 
    IdentidadeTipoControladorFertil,
    Void
>
{
    public ApresentacaoConfiguracaoMotorPosicionalAvancado()
    {
        InitializeComponent();
        SalvarPopUp.DialogContentTemplate = CriarTemplateSucesso();
    }

    /// <summary>
    /// Only stores the given dialog host. It skips InitializeComponent and the template set-up done
    /// by the public constructor.
    /// </summary>
    protected ApresentacaoConfiguracaoMotorPosicionalAvancado(DialogHost salvarPopUp)
    {
        SalvarPopUp = salvarPopUp;
    }
    
    protected override void OnLoaded(RoutedEventArgs e)
    {
        base.OnLoaded(e);
        // Until the control has loaded, ShowPopupSalvar is not this dialog's command.
        ModeloApresentacao.ShowPopupSalvar = SalvarPopUp.OpenDialogCommand;
    }
    
    private void FecharPopUp_OnClick(object sender, RoutedEventArgs e)
    {
        ModeloApresentacao.ComandoVoltar.Execute(null);
    }

    /// <summary>
    /// A box that already holds a value keeps it, since ??= writes 0 only over null. Senders of any
    /// other type are left as they are.
    /// </summary>
    private void TrocarValorNuloPorZero(object sender, FocusChangingEventArgs eventArgs)
    {
        if (sender is FloatNumericNullTextBox floatNumericNullTextBox)
        {
            floatNumericNullTextBox.ValorNumerico ??= 0;
        }
        else if (sender is IntegerNumericNullTextBox integerNumericNullTextBox)
        {
            integerNumericNullTextBox.ValorNumerico ??= 0;
        }
    }
}
