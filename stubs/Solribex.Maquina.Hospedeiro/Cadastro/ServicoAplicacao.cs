// Stand-in do programa hospedeiro: o serviço de aplicação do cadastro que o terminal entrega às telas.
namespace Solribex.Maquina.Cadastro.ServicoAplicacao;

public class ServicoAplicacao
{
}
