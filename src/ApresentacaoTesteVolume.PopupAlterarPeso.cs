/*
 * Confirming the weight popup parses the text box into a float and stores it on the presentation
 * model, where a missing value reads back as zero.
 */
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using Solribex.Maquina.Cadastro.ServicoAplicacao;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao;

namespace Solribex.Maquina.Controladores.ControladorFertil.Apresentacao;

public partial class ApresentacaoTesteVolume : Avalonia.Controls.UserControl
{
    private void PopUpConfirmarAlteracaoPeso(object? sender, RoutedEventArgs routedEventArgs)
    {
        // Text that fails to parse under the current culture's number format is stored as 0.
        if (float.TryParse(PesoDesejadoTextBox.VTextClaro,out float pesoDesejado) == false)
            pesoDesejado = 0;
        PesoDesejado = pesoDesejado;
    }

    public float PesoDesejado
    {
        // A null weight on the model reads as 0.
        get => Modelo.PesoDesejado ?? 0;
        set => Modelo.PesoDesejado = value;
    }
}
