// Stand-in do programa hospedeiro: os textos comuns do terminal.
namespace Solribex.Maquina.Apresentacao.ModeloApresentacao;

public static class Strings
{
    public const string Dispositivo = "Dispositivo";
    public const string Trabalho = "Trabalho";
}
