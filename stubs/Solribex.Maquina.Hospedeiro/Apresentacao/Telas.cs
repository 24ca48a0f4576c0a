// Stand-in do programa hospedeiro: as telas que o contexto inicia e para, e o clique na tela que ele entrega a elas.
namespace Solribex.Maquina.Apresentacao.ModeloApresentacao;

public interface IApresentacaoTesteVolume
{
}

public interface IApresentacaoMenu
{
}

/// <summary>O clique na tela, em pixels, convertido em <typeparamref name="T"/> com a tolerância dada (pixels).</summary>
public class ClickTelaPixel<T>
{
    public ClickTelaPixel(int tolerancia) => Tolerancia = tolerancia;

    public int Tolerancia { get; }
}
