/*
 * Edits the hydraulic motor output limits of one section of one product of the controller obtained
 * for the identity. Choosing Produto refills Secoes and picks a section. Choosing Secao runs
 * Carregar, which copies the section's stored values into Guardada and then into Edicao, the copy
 * the screen binds to through the forwarding properties. Salvar writes Edicao back into the
 * section, brings Guardada level with it and persists the controller.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Solribex.Maquina.Apresentacao;
using Solribex.Maquina.Cadastro.ServicoAplicacao.DominioControlador.ModuloFertil.TiposControlador;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao.Base;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao.Cadastro;

namespace Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao;

/// <summary>Tela "Motor hidráulico": os limites da saída do motor hidráulico de uma seção de um produto.</summary>
public class ModeloApresentacaoConfiguracaoMotorHidraulico : ModeloBase
{
    protected readonly ModeloControladorFertil Controlador;

    /// <summary>Os valores na tela.</summary>
    protected readonly ConfiguracaoMotorHidraulico Edicao = new();

    /// <summary>Os valores guardados da seção escolhida, como estavam ao escolhê-la ou ao salvar.</summary>
    protected readonly ConfiguracaoMotorHidraulico Guardada = new();

    public ModeloApresentacaoConfiguracaoMotorHidraulico(IdentidadeTipoControladorFertil identidade)
    {
        Controlador = ModeloControladorFertil.Obter(identidade);
        // Edicao's change names go straight to the view, which works because each forwarding
        // property below has the same name as the Edicao property it wraps.
        Edicao.PropertyChanged += (_, e) => Notificar(e.PropertyName);
        Produtos = Controlador.Produtos.Select(p => p.Nome).ToList();
        CommandSalvarMotorHidraulico = new Comando(Salvar);
        ComandoVoltar = new Comando(Navegacao.Voltar);
        // Set last because it runs the section lookup and Carregar, so Produtos and the controller
        // must already exist. A derived override of Carregar also runs here, before the derived
        // constructor body.
        Produto = Produtos.FirstOrDefault();
    }

    public IReadOnlyList<string> Produtos { get; }

    private string? _produto;
    public string? Produto
    {
        get => _produto;
        set
        {
            if (!Definir(ref _produto, value))
                return;
            // A null or unknown product gives an empty list.
            Secoes = Controlador.Produtos.FirstOrDefault(p => p.Nome == value)?.Secoes.Select(s => s.Nome).ToList() ?? [];
            // A seção de mesmo nome de outro produto é outra seção: os valores dela são carregados de novo.
            Secao = null;
            // With no sections Secao stays null, and Carregar has already loaded defaults.
            Secao = Secoes.FirstOrDefault();
        }
    }

    private IReadOnlyList<string> _secoes = [];
    public IReadOnlyList<string> Secoes { get => _secoes; private set => Definir(ref _secoes, value); }

    private string? _secao;
    public string? Secao
    {
        get => _secao;
        set { if (Definir(ref _secao, value)) Carregar(); }
    }

    /// <summary>A seção escolhida no controlador.</summary>
    protected SecaoFertil? SecaoEscolhida =>
        Controlador.Produtos.FirstOrDefault(p => p.Nome == Produto)?.Secoes.FirstOrDefault(s => s.Nome == Secao);

    public float? ZonaMorta { get => Edicao.ZonaMorta; set => Edicao.ZonaMorta = value; }

    public float? Maximo { get => Edicao.Maximo; set => Edicao.Maximo = value; }

    public float? Minimo { get => Edicao.Minimo; set => Edicao.Minimo = value; }

    public float? Inicial { get => Edicao.Inicial; set => Edicao.Inicial = value; }

    public float? IncrementoMaximo { get => Edicao.IncrementoMaximo; set => Edicao.IncrementoMaximo = value; }

    public Comando CommandSalvarMotorHidraulico { get; }

    public Comando ComandoVoltar { get; }

    public ICommand? ShowPopupSalvar { get; set; }

    /// <summary>Mostra os valores guardados da seção escolhida.</summary>
    protected virtual void Carregar()
    {
        // Without a chosen section, a fresh default configuration is loaded.
        Guardada.Copiar(SecaoEscolhida?.MotorHidraulico ?? new ConfiguracaoMotorHidraulico());
        Edicao.Copiar(Guardada);
    }

    protected virtual void Salvar()
    {
        // With no chosen section, nothing is written and no popup opens.
        if (SecaoEscolhida is not { } secao)
            return;
        secao.MotorHidraulico.Copiar(Edicao);
        // Guardada again matches what the section now holds.
        Guardada.Copiar(Edicao);
        Controlador.Salvar();
        ShowPopupSalvar?.Execute(null);
    }
}
