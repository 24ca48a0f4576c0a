/*
 * Mirrors the hydraulic calibration view, but binds ModeloApresentacaoCalibracaoPosicional as the
 * presentation model, with the same IdentidadeTipoControladorFertil identity and Void arguments to
 * the generic base control.
 */
using System;

using Solribex.Apresentacao.Avalonia;
using Solribex.Maquina.Cadastro.ServicoAplicacao.DominioControlador.ModuloFertil.TiposControlador;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao;

using Avalonia.Controls;

namespace Solribex.Maquina.Controladores.ControladorFertil.Apresentacao;

public partial class ApresentacaoCalibracaoPosicional : Solribex.Apresentacao.Avalonia.Preview.UserControl<ModeloApresentacaoCalibracaoPosicional, IdentidadeTipoControladorFertil,
                                                                            Void>
{
    /// <summary>
    /// This constructor must call InitializeComponent to build the visual tree from the matching
    /// .axaml file. Otherwise the control stays empty.
    /// </summary>
    public ApresentacaoCalibracaoPosicional() => InitializeComponent();
}
