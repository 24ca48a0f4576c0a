using System;
using System.Collections.Generic;
using System.Linq;
using Solribex.Maquina.Apresentacao;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao.Base;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao.Cadastro;

namespace Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao;

/// <summary>Tabela de calibração: as coletas que deram a calibração do produto, cada uma válida ou não.</summary>
public class ModeloApresentacaoTabelaCalibracao : ModeloBase
{
    public ModeloApresentacaoTabelaCalibracao(EntradaTabelaCalibracao entrada)
    {
        Produto = entrada.Produto;
        VoltarCommand = new Comando(Navegacao.Voltar);
    }

    public ProdutoFertil Produto { get; }

    public IReadOnlyList<LinhaTabelaCalibracao> Linhas =>
        Produto.AmostrasCalibracao.Select(a => new LinhaTabelaCalibracao(a, Produto.Calibracao)).ToList();

    public Comando VoltarCommand { get; }
}

/// <summary>Uma coleta e o seu desvio (%) da calibração do produto.</summary>
public record LinhaTabelaCalibracao(AmostraCalibracao Amostra, float Calibracao)
{
    public const float DesvioMaximo = 5;

    public float Desvio => (Amostra.KgPorVolta - Calibracao) / Calibracao * 100;

    /// <summary>O desvio está dentro de ±5 % (o que ConvertFloatToColor pinta de verde).</summary>
    public bool Valida => Math.Abs(Desvio) <= DesvioMaximo;
}
