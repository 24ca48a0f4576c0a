/*
 * Holds an editable copy of one product's tank name, capacity and low-level alarm. Each real edit
 * asks the owning capacity screen to re-evaluate Salvar, and Gravar copies the values into the
 * product only when that screen saves.
 */
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao.Cadastro;

namespace Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao.Base;

/// <summary>O tanque de um produto na tela de capacidade, em edição até Salvar.</summary>
public class DadosAlarmeCapacidade : ModeloBase
{
    private readonly ProdutoFertil _produto;
    private readonly ModeloApresentacaoCapacidadeTanque _tela;

    public DadosAlarmeCapacidade(ProdutoFertil produto, int numero, ModeloApresentacaoCapacidadeTanque tela)
    {
        _produto = produto;
        _tela = tela;
        // The number is the product's 1-based position given by the screen, so the second product
        // gets the Produto text followed by 2.
        Titulo = $"{StringsFertil.Produto} {numero}";
        // The fields are set directly instead of through the properties. Going through the setters
        // would call AtualizarSalvar while the screen is still building its items, before its
        // ComandoSalvar exists.
        _nomeProduto = produto.Nome;
        _capacidade = produto.CapacidadeTanque;
        _alarmeBaixoNivel = produto.AlarmeBaixoNivel;
    }

    public string Titulo { get; }

    private string? _nomeProduto;
    public string? NomeProduto
    {
        get => _nomeProduto;
        // Definir returns true only when the value really differs, so the screen is refreshed only
        // on a change.
        set { if (Definir(ref _nomeProduto, value)) _tela.AtualizarSalvar(); }
    }

    /// <summary>Capacidade do tanque, em kg.</summary>
    private float? _capacidade;
    public float? Capacidade
    {
        get => _capacidade;
        set { if (Definir(ref _capacidade, value)) _tela.AtualizarSalvar(); }
    }

    /// <summary>Alarme de nível baixo, em kg.</summary>
    private float? _alarmeBaixoNivel;
    public float? AlarmeBaixoNivel
    {
        get => _alarmeBaixoNivel;
        set { if (Definir(ref _alarmeBaixoNivel, value)) _tela.AtualizarSalvar(); }
    }

    /// <summary>
    /// A null edit never equals the stored float, so a cleared field counts as changed.
    /// </summary>
    internal bool Alterado =>
        NomeProduto != _produto.Nome || Capacidade != _produto.CapacidadeTanque || AlarmeBaixoNivel != _produto.AlarmeBaixoNivel;

    internal void Gravar()
    {
        // Empty fields fall back to an empty name or 0.
        _produto.Nome = NomeProduto ?? string.Empty;
        _produto.CapacidadeTanque = Capacidade ?? 0;
        _produto.AlarmeBaixoNivel = AlarmeBaixoNivel ?? 0;
    }
}
