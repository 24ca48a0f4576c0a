/*
 * Avalonia view for an advanced hydraulic motor configuration that connects the view model's save
 * popup to a dialog host and replaces empty numeric inputs with zero. The constructor keeps the
 * dialog host, and on load its open command is handed to the view model.
 */
using System;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using Solribex.Apresentacao.Avalonia.Inputs.TextBoxTypes.NumericNullTextBoxes;
using Solribex.Apresentacao.Avalonia.PopUp.DialogHostComp;
using Solribex.Maquina.Cadastro.ServicoAplicacao.DominioControlador.ModuloFertil.TiposControlador;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao;

namespace Solribex.Maquina.Controladores.ControladorFertil.Apresentacao
{
    public partial class ApresentacaoConfiguracaoMotorHidraulicoAvancado : Solribex.Apresentacao.Avalonia.Preview.UserControl<ModeloApresentacaoConfiguracaoMotorHidraulicoAvancado, IdentidadeTipoControladorFertil, Void>
    {
        /// <summary>
        /// Set only by the constructor and read when the control loads.
        /// </summary>
        private DialogHost SalvarPopUp;

        protected ApresentacaoConfiguracaoMotorHidraulicoAvancado(
            DialogHost salvarPopUp)
        {
            SalvarPopUp = salvarPopUp;
        }

        protected override void OnLoaded(RoutedEventArgs e)
        {
            base.OnLoaded(e);
            // This runs after the base load, so the view model is attached by then. Until load,
            // this class leaves ShowPopupSalvar unset.
            ModeloApresentacao.ShowPopupSalvar = SalvarPopUp.OpenDialogCommand; //Comandos
        }

        //Configuração para Enviar um Zero quando for vazio
        internal static void TrocarValorNuloPorZero(object sender, Avalonia.Input.FocusChangingEventArgs eventArgs)
        {
            // Only these two box types are changed; any other sender is ignored, and boxes that
            // already hold a value keep it.
            if (sender is FloatNumericNullTextBox floatNumericNullTextBox)
            {
                if (floatNumericNullTextBox.ValorNumerico == null)
                {
                    // For example, a cleared float box that is losing focus ends up holding 0.0.
                    floatNumericNullTextBox.ValorNumerico = 0.0f;

                }
            }
            else if (sender is IntegerNumericNullTextBox integerNumericNullTextBox)
            {
                if (integerNumericNullTextBox.ValorNumerico == null)
                {
                    integerNumericNullTextBox.ValorNumerico = 0;

                }
            }
        }



    }
}
