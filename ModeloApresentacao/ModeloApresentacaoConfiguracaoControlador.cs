/*
 * Shows the controller's fixed information and edits the theoretical speed and each product's
 * motor test turns and RPM. The edits live in this screen and in one ParametrosTesteProduto per
 * product, and each change calls AtualizarPodeSalvar. Salvar copies the edits into the products
 * and the controller, persists the controller and resets the save state.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Solribex.Maquina.Apresentacao;
using Solribex.Maquina.Cadastro.ServicoAplicacao.DominioControlador.ModuloFertil.TiposControlador;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao.Base;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao.Cadastro;

namespace Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao;

/// <summary>Tela "Controle": informações do sistema e os parâmetros do teste do motor de cada produto.</summary>
public class ModeloApresentacaoConfiguracaoControlador : ModeloBase
{
    private readonly ModeloControladorFertil _controlador;

    public ModeloApresentacaoConfiguracaoControlador(IdentidadeTipoControladorFertil identidade)
    {
        _controlador = ModeloControladorFertil.Obter(identidade);
        // Each product gets an editable copy that keeps a reference back to this screen, so its
        // edits can refresh PodeSalvar.
        Produtos = _controlador.Produtos.Select(p => new ParametrosTesteProduto(p, this)).ToList();
        // With no products the selection starts as null.
        _produtoSelecionado = Produtos.FirstOrDefault();
        // Set through the field because the property setter would call AtualizarPodeSalvar before
        // SalvarCommand is created.
        _velocidadeTeorica = _controlador.VelocidadeTeorica;
        SalvarCommand = new Comando(Salvar, () => PodeSalvar);
        VoltarCommand = new Comando(Navegacao.Voltar);
    }

    public IReadOnlyList<ParametrosTesteProduto> Produtos { get; }

    private ParametrosTesteProduto? _produtoSelecionado;
    public ParametrosTesteProduto? ProdutoSelecionado { get => _produtoSelecionado; set => Definir(ref _produtoSelecionado, value); }

    /// <summary>
    /// These read the controller each time and raise no notification of their own.
    /// </summary>
    public string TipoDeControle => _controlador.TipoDeControle;

    public int QuantidadeDeSecoes => _controlador.QuantidadeDeSecoes;

    public float LarguraTrabalho => _controlador.LarguraTrabalho;

    /// <summary>
    /// The edited speed. PodeSalvar compares it with the controller's stored value.
    /// </summary>
    private uint _velocidadeTeorica;
    public uint VelocidadeTeorica
    {
        get => _velocidadeTeorica;
        set { if (Definir(ref _velocidadeTeorica, value)) AtualizarPodeSalvar(); }
    }

    /// <summary>Há alteração e todos os valores são válidos (maiores que zero).</summary>
    public bool PodeSalvar =>
        (VelocidadeTeorica != _controlador.VelocidadeTeorica || Produtos.Any(p => p.Alterado))
        && VelocidadeTeorica > 0 && Produtos.All(p => p.GirosNoTesteDoMotor > 0 && p.RpmNoTesteDoMotor > 0);

    public Comando SalvarCommand { get; }

    public Comando VoltarCommand { get; }

    public ICommand? ShowPopupSalvar { get; set; }

    /// <summary>
    /// Example: the speed goes from 8 to 10 and every product has turns 20 and RPM 30, so Salvar is
    /// enabled. Setting any product's RPM to 0 disables Salvar, even though there is a change.
    /// </summary>
    internal void AtualizarPodeSalvar()
    {
        Notificar(nameof(PodeSalvar));
        SalvarCommand.AtualizarPodeExecutar();
    }

    private void Salvar()
    {
        foreach (var produto in Produtos)
            produto.Gravar();
        // The speed is written after the products and before persisting, so a single controller
        // Salvar stores everything.
        _controlador.VelocidadeTeorica = VelocidadeTeorica;
        _controlador.Salvar();
        // Nothing differs any more, so this turns PodeSalvar off.
        AtualizarPodeSalvar();
        ShowPopupSalvar?.Execute(null);
    }
}

/// <summary>Os parâmetros do teste do motor de um produto, em edição até Salvar.</summary>
public class ParametrosTesteProduto : ModeloBase
{
    private readonly ProdutoFertil _produto;
    private readonly ModeloApresentacaoConfiguracaoControlador _tela;

    public ParametrosTesteProduto(ProdutoFertil produto, ModeloApresentacaoConfiguracaoControlador tela)
    {
        _produto = produto;
        _tela = tela;
        // Copies the stored values into the fields directly, so construction raises no
        // notifications.
        _girosNoTesteDoMotor = produto.GirosNoTesteDoMotor;
        _rpmNoTesteDoMotor = produto.RpmNoTesteDoMotor;
    }

    /// <summary>
    /// Read live from the product, not copied.
    /// </summary>
    public string Nome => _produto.Nome;

    private uint _girosNoTesteDoMotor;
    public uint GirosNoTesteDoMotor
    {
        get => _girosNoTesteDoMotor;
        set { if (Definir(ref _girosNoTesteDoMotor, value)) _tela.AtualizarPodeSalvar(); }
    }

    private uint _rpmNoTesteDoMotor;
    public uint RpmNoTesteDoMotor
    {
        get => _rpmNoTesteDoMotor;
        set { if (Definir(ref _rpmNoTesteDoMotor, value)) _tela.AtualizarPodeSalvar(); }
    }

    /// <summary>
    /// Compares against the product's current values, so Alterado becomes false once Gravar has
    /// run.
    /// </summary>
    internal bool Alterado => GirosNoTesteDoMotor != _produto.GirosNoTesteDoMotor || RpmNoTesteDoMotor != _produto.RpmNoTesteDoMotor;

    internal void Gravar()
    {
        _produto.GirosNoTesteDoMotor = GirosNoTesteDoMotor;
        _produto.RpmNoTesteDoMotor = RpmNoTesteDoMotor;
    }
}
