using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao.Cadastro;

namespace Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao.Base;

/// <summary>Os dados do tanque de um produto na tela de abastecimento.</summary>
public class DadosTanqueProdutos : ModeloBase
{
    private readonly ProdutoFertil _produto;
    private readonly ModeloApresentacaoAbastecerTanque _tela;

    public DadosTanqueProdutos(ProdutoFertil produto, ModeloApresentacaoAbastecerTanque tela)
    {
        _produto = produto;
        _tela = tela;
        // Any change on the product re-raises the three values derived from the tank level.
        // NomeProduto and CapacidadeTanque are not re-raised here.
        produto.PropertyChanged += (_, _) =>
        {
            Notificar(nameof(ResetKg));
            Notificar(nameof(NivelAtualPorcentagem));
            Notificar(nameof(NivelBaixo));
        };
    }

    public string NomeProduto => _produto.Nome;

    /// <summary>Capacidade do tanque, em kg.</summary>
    public float CapacidadeTanque => _produto.CapacidadeTanque;

    /// <summary>Nível atual do tanque, em kg.</summary>
    public float ResetKg => _produto.NivelTanque;

    /// <summary>Nível atual em % da capacidade (0 a 100 na barra).</summary>
    public double NivelAtualPorcentagem => CapacidadeTanque > 0 ? ResetKg / CapacidadeTanque * 100 : 0;

    public bool NivelBaixo => _produto.NivelBaixo;

    private bool _selecionado;
    public bool Selecionado
    {
        get => _selecionado;
        set
        {
            // Definir returns false when the value is unchanged, so the screen's refill button is
            // re-evaluated only on a real change.
            if (!Definir(ref _selecionado, value))
                return;
            Notificar(nameof(HabilitarInput));
            _tela.AtualizarHabilitarAbastecer();
        }
    }

    /// <summary>O abastecimento digitado no tanque selecionado.</summary>
    public bool HabilitarInput => Selecionado;

    /// <summary>Quanto abastecer, em kg (digitado, ainda não aplicado).</summary>
    private float? _entradaAbastecimentoKg;
    public float? EntradaAbastecimentoKg
    {
        get => _entradaAbastecimentoKg;
        set { if (Definir(ref _entradaAbastecimentoKg, value)) _tela.AtualizarHabilitarAbastecer(); }
    }

    /// <summary>Soma ao nível do tanque o que foi digitado e limpa a entrada.</summary>
    internal void Abastecer()
    {
        // `is not > 0` rejects null, zero and negative entries. Nothing happens unless the tank is
        // selected.
        if (!Selecionado || EntradaAbastecimentoKg is not > 0)
            return;
        _produto.NivelTanque += EntradaAbastecimentoKg.Value;
        // Clearing goes through the setter, so the screen's refill button is re-evaluated.
        // Example: 50 typed on a 120 kg level leaves 170 kg.
        EntradaAbastecimentoKg = null;
    }
}
