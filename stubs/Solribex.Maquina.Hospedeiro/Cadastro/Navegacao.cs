// Stand-in do programa hospedeiro: a navegação entre telas (registra o caminho e avisa o hospedeiro).
using System;
using System.Collections.Generic;

namespace Solribex.Maquina.Apresentacao;

public static class Navegacao
{
    public static List<string> Historico { get; } = new();

    public static event Action<string>? Navegou;

    public static void Voltar() => Ir(nameof(Voltar));

    public static void Ir(string destino)
    {
        Historico.Add(destino);
        Navegou?.Invoke(destino);
    }
}
