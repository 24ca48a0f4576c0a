using Avalonia;
using Avalonia.Controls;
using Avalonia.Data;
using Avalonia.Media;
using Avalonia.Threading;
using Solribex.Apresentacao.Avalonia.Visualizadores;
using Solribex.Maquina.Cadastro.ModeloAplicacao;
using Solribex.Maquina.Cadastro.ServicoAplicacao;
using Solribex.Maquina.Cadastro.ServicoAplicacao.Aplicacao;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao;
using Solribex.Maquina.Embarcado.Componentes.Mensagens;
using Solribex.Mathematics.Model;

namespace Solribex.Maquina.Controladores.ControladorFertil.Apresentacao;

public partial class ApresentacaoTesteRpmMaximo : UserControl
{
    private static Border CriarBordaDivisoria()
    {
        var borda = new Border();
        borda.BeginInit();
        borda.SetValue(Border.BorderThicknessProperty, new Thickness(0, 0, 3, 0), BindingPriority.Template);

        var gradiente = new LinearGradientBrush();
        gradiente.SetValue(LinearGradientBrush.EndPointProperty, new RelativePoint(0, 1, RelativeUnit.Relative), BindingPriority.Template);
        gradiente.SetValue(LinearGradientBrush.StartPointProperty, new RelativePoint(0, 0, RelativeUnit.Relative), BindingPriority.Template);
        gradiente.GradientStops.Add(CriarParada(Color.FromUInt32(0x00FFFFFFu), 0));
        gradiente.GradientStops.Add(CriarParada(Color.FromUInt32(0xFF43B6DBu), 0.5));
        gradiente.GradientStops.Add(CriarParada(Color.FromUInt32(0x00FFFFFFu), 1));

        borda.SetValue(Border.BorderBrushProperty, (IBrush)gradiente, BindingPriority.Template);
        borda.EndInit();
        return borda;
    }

    private static GradientStop CriarParada(Color cor, double deslocamento)
    {
        var parada = new GradientStop();
        parada.SetValue(GradientStop.ColorProperty, cor, BindingPriority.Template);
        parada.SetValue(GradientStop.OffsetProperty, deslocamento, BindingPriority.Template);
        return parada;
    }
}
