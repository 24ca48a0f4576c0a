/*
 * Avalonia view over ModeloApresentacaoSimulacaoHidraulico and ModeloControladorFertil, passing
 * Void as the third base type argument; it adds nothing beyond loading its markup.
 */
using System;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Markup.Xaml;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao.Cadastro;

namespace Solribex.Maquina.Controladores.ControladorFertil.Apresentacao
{
    public partial class ApresentacaoSimulacaoHidraulico  : Solribex.Apresentacao.Avalonia.Preview.UserControl<ModeloApresentacaoSimulacaoHidraulico, ModeloControladorFertil, Void>
    {
        public ApresentacaoSimulacaoHidraulico()
        {
            // Loads the paired .axaml markup into this control, so its declared controls exist
            // once construction ends.
            this.InitializeComponent();
        }
    }
}
