using Avalonia.Markup.Xaml;
using Solribex.Apresentacao.Avalonia.Preview;
using Solribex.Maquina.Cadastro.ServicoAplicacao.DominioControlador.ModuloFertil.TiposControlador;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao;

namespace Solribex.Maquina.Controladores.ControladorFertil.Apresentacao;

public partial class ApresentacaoConfiguracaoMotorPosicional : UserControl<
    ModeloApresentacaoConfiguracaoMotorPosicional,
    IdentidadeTipoControladorFertil
>
{
    public ApresentacaoConfiguracaoMotorPosicional()
    {
        AvaloniaXamlLoader.Load(this);
        Model = new ModeloApresentacaoConfiguracaoMotorPosicional();
    }
}
