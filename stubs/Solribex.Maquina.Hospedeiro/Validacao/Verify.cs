// Stand-in da biblioteca de validação do fabricante (Solribex.Validation).
using System;

namespace Solribex.Validation;

public static class Verify
{
    /// <summary>Falha com InvalidOperationException quando a <paramref name="condicao"/> não vale.</summary>
    public static void Operation(bool condicao, string nome, string mensagem)
    {
        if (!condicao)
            throw new InvalidOperationException($"{nome}: {mensagem}");
    }
}
