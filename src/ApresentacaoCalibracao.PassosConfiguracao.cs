/*
 * Builds the calibration view entirely in code: a card holding a tab control on top, with
 * relay-state and connection panels below it. The tab control takes the view's DataContext itself
 * as its item source, and the template selector turns each step object into a tab whose
 * configuration control gets that step's presentation model.
 */
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Controls.Templates;
using Avalonia.Data;
using Avalonia.Layout;
using Avalonia.Media;
using Solribex.Apresentacao.Avalonia.Controles;
using Solribex.Maquina.Apresentacao.Avalonia.Componentes.PassosConfiguracao;
using Solribex.Maquina.Apresentacao.ModeloApresentacao;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao;

namespace Solribex.Maquina.Controladores.ControladorFertil.Apresentacao;
public partial class ApresentacaoCalibracao : UserControl
{
    /// <summary>
    /// The presentation models are bound OneTime, so replacing a step's ModeloApresentacao after
    /// its tab is built does not reach the existing control.
    /// </summary>
    public ApresentacaoCalibracao()
    {
        // Row heights Auto,Auto,* let the card and relay panel keep their natural height while the
        // connections panel takes the remaining space.
        Content = new Grid()
        {
            RowDefinitions = new RowDefinitions("Auto,Auto,*"),
            Children =
            {
                new CardBox()
                {
                    // The empty Binding below has no path, so the DataContext must itself be the
                    // enumerable of steps.
                    [Grid.RowProperty] = 0,
                    Header = "Controlador Fertil",
                    Content = new TabControl()
                    {
                        VerticalAlignment = VerticalAlignment.Top,

                        [!ItemsControl.ItemsSourceProperty] = new Binding(),
                        ItemTemplate = new ApresentacaoPassosTemplateSelector()
                        {
                            PassoEstadosTemplate = new FuncDataTemplate<PassoEstados>((_, _) => new ConfigurarPassoEstados
                            {

                                [!ConfigurarPassoEstados.ModeloApresentacaoActionProperty] = new Binding(nameof(PassoEstados.ModeloApresentacao), BindingMode.OneTime),
                            }),

                            PassoControleFertilizacaoTemplate = new FuncDataTemplate<PassoControladorFertil>((_, _) => new ConfigurarPassoControleFertilizacao()
                            {
                                [!ConfigurarPassoControleFertilizacao.ModeloApresentacaoFertilizadoraProperty] = new Binding(nameof(PassoControladorFertil.ModeloApresentacao), BindingMode.OneTime),
                            }),
                        },
                    }
                },
                new RelesEstados() { [Grid.RowProperty] = 1 },
                new Conexoes() { [Grid.RowProperty] = 2 },
            }
        };
    }
}
