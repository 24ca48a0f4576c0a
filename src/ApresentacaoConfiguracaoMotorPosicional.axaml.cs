using Avalonia.Controls;
using Avalonia.Interactivity;
using Solribex.Apresentacao.Avalonia.PopUp.DialogHostComp;
using Solribex.Apresentacao.Avalonia.Preview;
using Solribex.Maquina.Cadastro.ServicoAplicacao.DominioControlador.ModuloFertil.TiposControlador;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao;

namespace Solribex.Maquina.Controladores.ControladorFertil.Apresentacao;

public partial class ApresentacaoConfiguracaoMotorPosicional : UserControl<ModeloApresentacaoConfiguracaoMotorPosicional, IdentidadeTipoControladorFertil, Void>
{
    public ApresentacaoConfiguracaoMotorPosicional()
    {
        InitializeComponent();
        
    }

    protected ApresentacaoConfiguracaoMotorPosicional(DialogHost salvarPopUp)
    {
        SalvarPopUp = salvarPopUp;
    }
    
    protected override void OnLoaded(RoutedEventArgs e)
    {
        base.OnLoaded(e);
        
        ModeloApresentacao.ShowPopupSalvar = SalvarPopUp.OpenDialogCommand;
        
    }

    private void FecharPopUp_OnClick(object? sender, RoutedEventArgs e) => ModeloApresentacao.ComandoVoltar.Execute();
}
