/*
 * Edits the tank name, capacity and low-level alarm of every product, through one
 * DadosAlarmeCapacidade per product. Each item calls AtualizarSalvar when it changes. Salvar
 * writes every item into its product, persists the controller, then refreshes the save state.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Solribex.Maquina.Apresentacao;
using Solribex.Maquina.Cadastro.ServicoAplicacao.DominioControlador.ModuloFertil.TiposControlador;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao.Base;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao.Cadastro;

namespace Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao;

/// <summary>Tela "Capacidade do tanque": nome, capacidade e alarme de nível baixo do tanque de cada produto.</summary>
public class ModeloApresentacaoCapacidadeTanque : ModeloBase
{
    private readonly ModeloControladorFertil _controlador;

    public ModeloApresentacaoCapacidadeTanque(IdentidadeTipoControladorFertil identidade)
    {
        _controlador = ModeloControladorFertil.Obter(identidade);
        // Numbers the items from 1 by their position in Produtos.
        ItensCapacidadeTanque = _controlador.Produtos.Select((p, i) => new DadosAlarmeCapacidade(p, i + 1, this)).ToList();
        ComandoSalvar = new Comando(Salvar, () => IsSalvarEnabled);
        ComandoVoltar = new Comando(Navegacao.Voltar);
    }

    public IReadOnlyList<DadosAlarmeCapacidade> ItensCapacidadeTanque { get; }

    /// <summary>Há alteração e todos os valores estão preenchidos.</summary>
    public bool IsSalvarEnabled =>
        ItensCapacidadeTanque.Any(i => i.Alterado)
        && ItensCapacidadeTanque.All(i => i.Capacidade.HasValue && i.AlarmeBaixoNivel.HasValue && !string.IsNullOrWhiteSpace(i.NomeProduto));

    public Comando ComandoSalvar { get; }

    public Comando ComandoVoltar { get; }

    public ICommand? ShowPopupSalvar { get; set; }

    /// <summary>
    /// IsSalvarEnabled is computed, so its change has to be announced by hand and the command
    /// re-queried.
    /// </summary>
    internal void AtualizarSalvar()
    {
        Notificar(nameof(IsSalvarEnabled));
        ComandoSalvar.AtualizarPodeExecutar();
    }

    private void Salvar()
    {
        foreach (var item in ItensCapacidadeTanque)
            item.Gravar();
        _controlador.Salvar();
        // After Gravar every item matches its product, so Alterado is false for all of them and
        // Salvar turns off again.
        AtualizarSalvar();
        ShowPopupSalvar?.Execute(null);
    }
}
