// Stand-in do programa hospedeiro: a configuração de uma seção da máquina.
namespace Solribex.Maquina.Apresentacao.ModeloApresentacao.GerenciarControladores;

public class ConfiguracaoSecao
{
    public int Numero { get; init; }
}
