// Stand-in do programa hospedeiro: o registro (em memória) das configurações de cada controlador.
using System.Collections.Generic;
using Solribex.Maquina.Cadastro.ServicoAplicacao.DominioControlador.ModuloFertil.TiposControlador;

namespace Solribex.Maquina.Cadastro.ServicoAplicacao;

public static class RegistroControladores
{
    private static readonly Dictionary<IdentidadeTipoControlador, object> Controladores = new();

    public static void Salvar(IdentidadeTipoControlador identidade, object configuracao) => Controladores[identidade] = configuracao;

    public static T Obter<T>(IdentidadeTipoControlador identidade) where T : class =>
        Controladores.TryGetValue(identidade, out var configuracao) ? (T)configuracao
            : throw new KeyNotFoundException($"Controlador '{identidade.Nome}' não cadastrado.");
}
