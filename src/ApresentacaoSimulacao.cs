using Avalonia;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Solribex.Apresentacao.Avalonia;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao.Base;

namespace Solribex.Maquina.Controladores.ControladorFertil.Apresentacao;

public partial class ApresentacaoSimulacao : UserControl
{
    /// <summary>
    /// Produto que terá sua dose teórica alterada
    /// </summary>
    private SimulacaoProduto? produtoParaAlterarDose;

    public static readonly StyledProperty<ModeloApresentacaoSimulacaoBase?> ModeloApresentacaoProperty =
        AvaloniaProperty.Register<ApresentacaoSimulacao, ModeloApresentacaoSimulacaoBase?>(nameof(ModeloApresentacao), null, false, Avalonia.Data.BindingMode.OneWay);
    
    public ApresentacaoSimulacao()
    {
        InitializeComponent();
    }

    public ModeloApresentacaoSimulacaoBase? ModeloApresentacao
    {
        get => GetValue(ModeloApresentacaoProperty);
        set => SetValue(ModeloApresentacaoProperty, value);
    }



    protected override void OnPropertyChanged(AvaloniaPropertyChangedEventArgs change)
    {
        base.OnPropertyChanged(change);

        if (change.Property == ModeloApresentacaoProperty && change.NewValue is ModeloApresentacaoSimulacaoBase modelo)
        {
            // Hands the model the dose popup's open command so the model can also open it. This is
            // set before DataContext so bindings already see it. A null model leaves the previous
            // DataContext in place.
            modelo.ShowPopupAlterarDose = PopupAlterarDoseTeorica.OpenDialogCommand;
            
            DataContext = modelo;
        }
    }

    /// <summary>Evento acionado ao tocar em um card de produto. Abre o popup para alteração da dose teórica.</summary>
    private void Card_Tapped(object? sender, Avalonia.Input.TappedEventArgs e)
    {
        if (sender is not Border card || card.DataContext is not SimulacaoProduto produto)
            return;

        // Kept so the confirm handler knows which product to change. It is never cleared, so a
        // later confirm reuses the last tapped product.
        produtoParaAlterarDose = produto;
        // Seeds the popup with the product's current dose before it opens. This assumes
        // ModeloApresentacao is already set.
        ModeloApresentacao!.NovaDoseTeorica = produto.DoseTeorica;
        PopupAlterarDoseTeorica.OpenDialogCommand.Execute(ModeloApresentacao);
    }

    /// <summary>Evento acionado ao confirmar o popup de alteração de dose. Envia a nova dose para o modelo de apresentação.</summary>
    private void PopUpConfirmarAlteracaoDose(object? sender, RoutedEventArgs e)
    {
        if (produtoParaAlterarDose == null)
            return;
        
        ModeloApresentacao!.FuncaoAlterarDose(produtoParaAlterarDose);
    }

    /// <summary>Evento acionado ao tocar no velocímetro. Abre o popup para alteração da velocidade.</summary>
    private void BarGraphicSpeedometer_Tapped(object? sender, Avalonia.Input.TappedEventArgs e)
    {
        // Seeds the popup with the current simulated speed, as is done for the dose.
        ModeloApresentacao!.NovaVelocidadeSimulada = ModeloApresentacao.VelocidadeSimulada;
        PopupAlterarVelocidade.OpenDialogCommand.Execute(ModeloApresentacao);
    }

    /// <summary>Evento acionado ao confirmar o popup de alteração de velocidade. Envia a nova velocidade para o modelo de apresentação.</summary>
    private void PopUpConfirmarAlteracaoVelocidade(object? sender, RoutedEventArgs e)
    {
        ModeloApresentacao!.FuncaoAlterarVelocidade();
    }
}
