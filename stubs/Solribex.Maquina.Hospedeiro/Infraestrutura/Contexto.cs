// Stand-in do programa hospedeiro: o contexto que inicia e para as telas (a navegação fica registrada em Navegacao).
using Solribex.Maquina.Apresentacao;

namespace Solribex.Framework.Infraestrutura;

public interface IContexto
{
    void Iniciar<T>();

    void Parar<T>();
}

public class Contexto : IContexto
{
    /// <summary>Abre a tela do tipo <typeparamref name="T"/>.</summary>
    public void Iniciar<T>() => Navegacao.Ir(typeof(T).Name);

    /// <summary>Fecha a tela do tipo <typeparamref name="T"/>: volta à anterior.</summary>
    public void Parar<T>() => Navegacao.Voltar();
}
