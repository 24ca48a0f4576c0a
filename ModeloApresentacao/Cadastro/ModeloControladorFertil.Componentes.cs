/*
 * Status components read per-product values from here through view models that are each created on
 * first access and then reused. ValoresProdutosFertil listens to every product and to the Produtos
 * collection. On any change it re-raises notification for all of its public properties, so the
 * bound fields refresh. Subclasses read products by position 0 to 2 through Produto, and a missing
 * product shows as an empty name or 0. Sensores is built once from the sections as they were at
 * first read. The four time sets are plain holders that start at zero.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Solribex.Maquina.Cadastro.ServicoAplicacao.DominioControlador.ModuloFertil.Sensores;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao.Base;

namespace Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao.Cadastro;

/// <summary>O que os componentes de status (InfoDoseFertil*, InfoMetaFertil3P, InfoTempoFertil) mostram do controlador.</summary>
public partial class ModeloControladorFertil
{
    /// <summary>
    /// The ??= creates the view model once and hands out the same one afterwards. Its constructor
    /// subscribes to every product, so building one per read would keep adding handlers.
    /// </summary>
    private FertilizantesFertil? _fertilizantes;
    /// <summary>Nome e capacidade do tanque (kg) de cada produto.</summary>
    public FertilizantesFertil Fertilizantes => _fertilizantes ??= new(this);

    private DosesFertil? _doses;
    /// <summary>Dose real, dose teórica e desvio (%) de cada produto.</summary>
    public DosesFertil Doses => _doses ??= new(this);

    private NiveisFertil? _niveis;
    /// <summary>Nível do tanque (kg) de cada produto.</summary>
    public NiveisFertil Niveis => _niveis ??= new(this);

    private TanquesFertil? _tanques;
    /// <summary>Nível do tanque (% da capacidade) de cada produto.</summary>
    public TanquesFertil Tanques => _tanques ??= new(this);

    /// <summary>
    /// The list is built on first access by flattening each product's sections in order. For
    /// example, products with 2 and 1 sections give three sensors: the first product's two motors,
    /// then the second's one. Products or sections changed after that are not reflected.
    /// </summary>
    private ObservableCollection<SensoresFertil>? _sensores;
    /// <summary>Os sensores de RPM dos motores das seções, na ordem dos produtos.</summary>
    public ObservableCollection<SensoresFertil> Sensores =>
        _sensores ??= new(Produtos.SelectMany(p => p.Secoes).Select(s => new SensoresFertil { IdMotor = s.IdMotor }));

    public TemposFertil TempoAtual { get; } = new();

    public TemposFertil TempoDoDia { get; } = new();

    public TemposFertil TempoDispositivo { get; } = new();

    public TemposFertil TempoTrabalho { get; } = new();
}

/// <summary>Valores por produto (primeiro, segundo, terceiro) que se renovam a cada mudança nos produtos.</summary>
public abstract class ValoresProdutosFertil : ModeloBase
{
    private readonly ModeloControladorFertil _controlador;

    protected ValoresProdutosFertil(ModeloControladorFertil controlador)
    {
        _controlador = controlador;
        // Only the products present now are subscribed here. Products added later get their
        // handler in the collection handler below.
        foreach (var produto in controlador.Produtos)
            produto.PropertyChanged += ProdutoAlterado;
        controlador.Produtos.CollectionChanged += (_, e) =>
        {
            // An Add event carries no OldItems and a Remove event carries no NewItems. The empty
            // array stands in for the null list so both loops run without a null check.
            foreach (ProdutoFertil produto in e.OldItems ?? new ProdutoFertil[0])
                produto.PropertyChanged -= ProdutoAlterado;
            foreach (ProdutoFertil produto in e.NewItems ?? new ProdutoFertil[0])
                produto.PropertyChanged += ProdutoAlterado;
            // All values are renotified because positions shift. Removing the first product, for
            // example, makes the former second product show as NomePrimeiro.
            NotificarTodos();
        };
    }

    /// <summary>
    /// Only the upper bound is checked, and callers pass 0, 1 or 2. With two products, Produto(2)
    /// is null, so the third-product properties fall back to "" or 0.
    /// </summary>
    protected ProdutoFertil? Produto(int indice) => indice < _controlador.Produtos.Count ? _controlador.Produtos[indice] : null;

    /// <summary>
    /// Every property change on any product triggers a full refresh, whichever property it was.
    /// </summary>
    private void ProdutoAlterado(object? sender, PropertyChangedEventArgs e) => NotificarTodos();

    private void NotificarTodos()
    {
        // GetType() returns the runtime subclass, so this loop raises notification for the
        // subclass's properties, such as DosePrimeiro, and not only for the base type's.
        foreach (var propriedade in GetType().GetProperties())
            Notificar(propriedade.Name);
    }
}

public class FertilizantesFertil(ModeloControladorFertil controlador) : ValoresProdutosFertil(controlador)
{
    public string NomePrimeiro => Produto(0)?.Nome ?? string.Empty;
    public string NomeSegundo => Produto(1)?.Nome ?? string.Empty;
    public string NomeTerceiro => Produto(2)?.Nome ?? string.Empty;

    public float TotalPrimeiro => Produto(0)?.CapacidadeTanque ?? 0;
    public float TotalSegundo => Produto(1)?.CapacidadeTanque ?? 0;
    public float TotalTerceiro => Produto(2)?.CapacidadeTanque ?? 0;
}

public class DosesFertil(ModeloControladorFertil controlador) : ValoresProdutosFertil(controlador)
{
    /// <summary>Desvio da dose real sobre a teórica, em %.</summary>
    public float CorPrimeiro => Produto(0)?.DesvioDose ?? 0;
    public float CorSegundo => Produto(1)?.DesvioDose ?? 0;
    public float CorTerceiro => Produto(2)?.DesvioDose ?? 0;

    /// <summary>Dose real, em kg/ha.</summary>
    public float DosePrimeiro => Produto(0)?.DoseReal ?? 0;
    public float DoseSegundo => Produto(1)?.DoseReal ?? 0;
    public float DoseTerceiro => Produto(2)?.DoseReal ?? 0;

    /// <summary>Dose teórica, em kg/ha.</summary>
    public float UnidadePrimeiro => Produto(0)?.DoseTeorica ?? 0;
    public float UnidadeSegundo => Produto(1)?.DoseTeorica ?? 0;
    public float UnidadeTerceiro => Produto(2)?.DoseTeorica ?? 0;
}

public class NiveisFertil(ModeloControladorFertil controlador) : ValoresProdutosFertil(controlador)
{
    public float NivelPrimeiro => Produto(0)?.NivelTanque ?? 0;
    public float NivelSegundo => Produto(1)?.NivelTanque ?? 0;
    public float NivelTerceiro => Produto(2)?.NivelTanque ?? 0;
}

public class TanquesFertil(ModeloControladorFertil controlador) : ValoresProdutosFertil(controlador)
{
    /// <summary>
    /// For example, 250 kg in a 1000 kg tank gives 25. A missing product or a capacity of exactly 0
    /// gives 0 instead of a division by zero.
    /// </summary>
    public float NivelTanqueProduto1 => Percentual(Produto(0));
    public float NivelTanqueProduto2 => Percentual(Produto(1));
    public float NivelTanqueProduto3 => Percentual(Produto(2));

    private static float Percentual(ProdutoFertil? produto) =>
        produto is null || produto.CapacidadeTanque == 0 ? 0 : produto.NivelTanque / produto.CapacidadeTanque * 100;
}

/// <summary>Tempos de um período, em segundos: trabalhando, parado e em manobra.</summary>
public class TemposFertil : ModeloBase
{
    private float _tempoTrabalhando;
    public float TempoTrabalhando { get => _tempoTrabalhando; set => Definir(ref _tempoTrabalhando, value); }

    private float _tempoParado;
    public float TempoParado { get => _tempoParado; set => Definir(ref _tempoParado, value); }

    private float _tempoManobra;
    public float TempoManobra { get => _tempoManobra; set => Definir(ref _tempoManobra, value); }
}
