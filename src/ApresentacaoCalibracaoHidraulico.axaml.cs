/*
 * Defines a view typed by its presentation model ModeloApresentacaoCalibracaoHidraulico, the
 * IdentidadeTipoControladorFertil identity and Void, which are passed to the shared generic base
 * control. The code shown here only loads the view's markup.
 */
using System;

using Solribex.Apresentacao.Avalonia;
using Solribex.Maquina.Cadastro.ServicoAplicacao.DominioControlador.ModuloFertil.TiposControlador;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao;

using Avalonia.Controls;

namespace Solribex.Maquina.Controladores.ControladorFertil.Apresentacao;

public partial class ApresentacaoCalibracaoHidraulico : Solribex.Apresentacao.Avalonia.Preview.UserControl<ModeloApresentacaoCalibracaoHidraulico, IdentidadeTipoControladorFertil,
                                                                            Void>
{
    /// <summary>
    /// InitializeComponent loads the paired .axaml markup into this control. If the call is left
    /// out, the control shows none of its declared content.
    /// </summary>
    public ApresentacaoCalibracaoHidraulico() => InitializeComponent();
}
