// Stand-in do programa hospedeiro: as categorias de status (normal, alerta, erro) que dão a cor de um valor.
namespace Solribex.Framework.Infraestrutura.Tratamentos.Categorias;

public enum CorStatus { Normal, Alerta, Erro }
