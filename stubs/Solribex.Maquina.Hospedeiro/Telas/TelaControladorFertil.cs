// Stand-in do programa hospedeiro: a tela do controlador fertil selecionada no menu do terminal.
// `TelaControladorFertil.Selecionado` é a seleção atual; `Selecionado += handler` / `-= handler` assina / cancela o aviso de cada nova seleção.
using System;

namespace Solribex.Maquina.Cadastro.ModeloAplicacao.Master.Entidades;

public enum EnumTelaFertil
{
    Tela_Config_Controle,
    Tela_Config_Calibracao,
    Tela_Config_Tanque,
    Tela_Config_Motor,
}

public sealed class TelaControladorFertil
{
    private static TelaControladorFertil? _selecionado;
    private static EventHandler? _aoSelecionar;

    public TelaControladorFertil(EnumTelaFertil tela) => Tela = tela;

    public EnumTelaFertil Tela { get; }

    /// <summary>A tela selecionada; trocá-la avisa os assinantes.</summary>
    public static TelaControladorFertil? Selecionado
    {
        get => _selecionado;
        set
        {
            if (ReferenceEquals(_selecionado, value))
                return;
            _selecionado = value;
            _aoSelecionar?.Invoke(value, EventArgs.Empty);
        }
    }

    /// <summary>O hospedeiro seleciona uma tela.</summary>
    public static void Selecionar(EnumTelaFertil tela) => Selecionado = new TelaControladorFertil(tela);

    public static TelaControladorFertil? operator +(TelaControladorFertil? selecionado, EventHandler aviso)
    {
        _aoSelecionar += aviso;
        return selecionado;
    }

    public static TelaControladorFertil? operator -(TelaControladorFertil? selecionado, EventHandler aviso)
    {
        _aoSelecionar -= aviso;
        return selecionado;
    }
}
