// Stand-in do programa hospedeiro: as telas do terminal que a tela do motor posicional abre (a tela pai, a fábrica
// de telas e a tela do atuador); a tela pai registra a navegação em Navegacao.
using Solribex.Apresentacao.Avalonia.Preview;
using Solribex.Maquina.Apresentacao;
using Solribex.Maquina.Cadastro.ServicoAplicacao.DominioControlador.ModuloFertil.TiposControlador;
using Solribex.Maquina.Embarcado.Componentes.Comandos.ComandosMotor;

namespace Solribex.Apresentacao.Avalonia.Telas;

/// <summary>O modelo de uma tela de controlador do terminal.</summary>
public class ModeloControlador
{
    public int IdModulo { get; init; }
}

/// <summary>A tela que hospeda as telas de configuração: carrega nela a tela pedida.</summary>
public class TelaPai
{
    public UserControl<ModeloControlador, IdentidadeTipoControlador>? TelaAtual { get; private set; }

    public void CarregarPesquisa(UserControl<ModeloControlador, IdentidadeTipoControlador> tela)
    {
        TelaAtual = tela;
        Navegacao.Ir(tela.GetType().Name);
    }
}

public class TelaInicializacao
{
}

public class CentralAssociado
{
}

/// <summary>A tela do atuador do motor posicional (do terminal).</summary>
public class ApresentacaoMotorPosicionalAtuador : UserControl<ModeloControlador, IdentidadeTipoControlador>
{
    public ApresentacaoMotorPosicionalAtuador(int idModulo) => ModeloApresentacao = new ModeloControlador { IdModulo = idModulo };
}

public interface IFabricaTelasControlador
{
    UserControl<ModeloControlador, IdentidadeTipoControlador>? ObterTelaMotorPosicionalAtuador(TelaPai telaPai, TelaInicializacao telaInicializacao,
        CentralAssociado centralAssociado, ConexaoAmigavel conexaoAmigavel, ModuloControlador moduloControlador, int idModulo);
}

public class FabricaTelasControlador : IFabricaTelasControlador
{
    public UserControl<ModeloControlador, IdentidadeTipoControlador>? ObterTelaMotorPosicionalAtuador(TelaPai telaPai, TelaInicializacao telaInicializacao,
        CentralAssociado centralAssociado, ConexaoAmigavel conexaoAmigavel, ModuloControlador moduloControlador, int idModulo) =>
        new ApresentacaoMotorPosicionalAtuador(idModulo);
}
