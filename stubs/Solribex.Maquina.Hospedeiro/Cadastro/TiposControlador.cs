// Stand-in do programa hospedeiro: identidades dos controladores cadastrados no terminal.
namespace Solribex.Maquina.Cadastro.ServicoAplicacao.DominioControlador.ModuloFertil.TiposControlador;

public record IdentidadeTipoControlador(string Nome);

public record IdentidadeTipoControladorFertil(string Nome) : IdentidadeTipoControlador(Nome);
