using System;
using System.Runtime.CompilerServices;
using Avalonia.Controls;
using Avalonia.Layout;
using Avalonia.Markup.Xaml.Converters;
using Avalonia.Media.Immutable;
using Solribex.Apresentacao.Avalonia.Preview;
using Solribex.Maquina.Controladores.ControladorFertil.Apresentacao.Converters;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao.Base;

namespace Solribex.Maquina.Controladores.ControladorFertil.Apresentacao
{
    public partial class ApresentacaoTabelaCalibracao : UserControl<ModeloApresentacaoTabelaCalibracao, EntradaTabelaCalibracao, Void>
    {
        // Resource converter: #FF7B9E66 when true, #75CE2733 when false.
        private static ConvertBoolToColor CriarConversorCor()
        {
            ConvertBoolToColor conversor = new ConvertBoolToColor();
            conversor.ColorForTrue = new ImmutableSolidColorBrush(0xFF7B9E66u);
            conversor.ColorForFalse = new ImmutableSolidColorBrush(0x75CE2733u);
            return conversor;
        }
    }
}
