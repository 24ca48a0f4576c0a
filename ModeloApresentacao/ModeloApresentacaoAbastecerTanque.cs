using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Solribex.Maquina.Apresentacao;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao.Base;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao.Cadastro;

namespace Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao;

/// <summary>Tela "Tanque do produto": abastece os tanques selecionados com o que foi digitado.</summary>
public class ModeloApresentacaoAbastecerTanque : ModeloBase
{
    private readonly ModeloControladorFertil _controlador;

    public ModeloApresentacaoAbastecerTanque(EntradaAbastecerTanque entrada)
    {
        _controlador = entrada.Controlador;
        ProdutosTanque = _controlador.Produtos.Select(p => new DadosTanqueProdutos(p, this)).ToList();
        ComandoAbastecer = new Comando(Abastecer, () => HabilitarAbastecer);
        // Com um só produto não há cartão a selecionar: o único tanque é o que se abastece.
        if (ProdutosTanque.Count == 1) ProdutosTanque[0].Selecionado = true;
        ComandoVoltar = new Comando(Navegacao.Voltar);
    }

    public IList<DadosTanqueProdutos> ProdutosTanque { get; }

    /// <summary>Há tanque selecionado (o que a tela avisa) com abastecimento digitado maior que zero.</summary>
    private bool _habilitarAbastecer;
    public bool HabilitarAbastecer
    {
        get => _habilitarAbastecer;
        set
        {
            if (Definir(ref _habilitarAbastecer, value && ProdutosTanque.Any(p => p.Selecionado && p.EntradaAbastecimentoKg > 0)))
                ComandoAbastecer.AtualizarPodeExecutar();
        }
    }

    public Comando ComandoAbastecer { get; }

    public Comando ComandoVoltar { get; }

    public ICommand? ShowPopupAbastecer { get; set; }

    internal void AtualizarHabilitarAbastecer() => HabilitarAbastecer = ProdutosTanque.Any(p => p.Selecionado);

    private void Abastecer()
    {
        foreach (var tanque in ProdutosTanque)
            tanque.Abastecer();
        _controlador.Salvar();
        ShowPopupAbastecer?.Execute(null);
    }
}

/// <summary>Um cartão de valor (modelo de um DataTemplate da tela de abastecimento que nenhuma tela mostra).</summary>
public class ModeloApresentacaoAbastecerTanqueDetalhe : ModeloBase
{
    public ICommand? ClicarCommand { get; set; }
    public string? ValorShow { get; set; }
    public bool TemValor { get; set; }
    public string? EscolhidoString { get; set; }
    public string? ValorString { get; set; }
}
