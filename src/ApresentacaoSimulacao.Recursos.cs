/*
 * Builds the visual resources for the simulation control: two vector shapes parsed from path
 * markup, two value converters, and a data template. Each factory call returns a new object, and
 * none of them keeps shared state.
 */
using System;
using Avalonia.Controls;
using Avalonia.Markup.Xaml.Templates;
using Avalonia.Media;
using Solribex.Maquina.Controladores.ControladorFertil.Apresentacao.Converters;

namespace Solribex.Maquina.Controladores.ControladorFertil.Apresentacao;

public partial class ApresentacaoSimulacao : UserControl
{
    /// <summary>
    /// The path uses the standard path mini-language. It spans about 42 by 36 units, with its point
    /// at x = 0, so the arrow points left.
    /// </summary>
    private static Geometry CriarGeometriaSeta()
    {
        return StreamGeometry.Parse("M42 15.1875V21.1875C42 22.875 40.5938 24.1875 39 24.1875H21V33.1875C21 34.4062 20.25 35.5312 19.125 36C18 36.4688 16.6875 36.1875 15.8438 35.3438L0.84375 20.3438C0.28125 19.7812 0 19.0312 0 18.1875C0 17.4375 0.28125 16.6875 0.84375 16.125L15.8438 1.125C16.6875 0.28125 18 0 19.125 0.46875C20.25 0.9375 21 2.0625 21 3.1875V12.1875H39C40.5938 12.1875 42 13.5938 42 15.1875Z");
    }

    /// <summary>
    /// Several closed sub-paths ("Z") lie within roughly 5–85 units. They draw as one geometry.
    /// </summary>
    private static Geometry CriarGeometriaEstrutura()
    {
        return StreamGeometry.Parse("M25 10V30H5V20C5 14.5312 9.375 10 15 10H25ZM47.8125 50.4688C48.4375 49.6875 50 50.1562 50 51.25V55H58.75C59.375 55 60 54.5312 60 53.75V45H56.25C55 45 54.5312 43.75 55.3125 42.9688L61.5625 36.7188C62.0312 36.25 62.8125 36.25 63.2812 36.7188L69.5312 42.9688C70.3125 43.5938 69.8438 45 68.75 45H65V53.75C65 57.3438 62.1875 60 58.75 60H50V63.75C50 65 48.5938 65.4688 47.8125 64.6875L41.5625 58.4375C41.0938 57.9688 41.0938 57.1875 41.5625 56.7188L47.8125 50.4688ZM75 10C80.4688 10 85 14.5312 85 20V70C85 75.625 80.4688 80 75 80H15C9.375 80 5 75.625 5 70V35H22.5V72.5H75C76.25 72.5 77.5 71.4062 77.5 70V27.5H30V10H75Z");
    }

    private static ConvertFloatToColor CriarConversorCor()
    {
        return new ConvertFloatToColor();
    }

    private static TakeItemsConverter CriarConversorItens()
    {
        return new TakeItemsConverter();
    }

    /// <summary>
    /// This is an instance method because the delegate binds to CriarConteudoModeloSimulacao on
    /// this control. The template's content is then built by that method rather than here.
    /// </summary>
    private DataTemplate CriarModeloSimulacao()
    {
        return new DataTemplate
        {
            Content = new Func<IServiceProvider, object>(CriarConteudoModeloSimulacao)
        };
    }
}
