/*
 * Code-behind for the volume test screen. It keeps the context and application service it is
 * given, creates a ClickTelaPixel for (lat, lon) pairs, and lets the screen close itself by
 * handing control back to the menu.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Solribex.Framework.Infraestrutura;
using Solribex.Maquina.Apresentacao.ModeloApresentacao;
using Solribex.Maquina.Cadastro.ServicoAplicacao;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao;

namespace Solribex.Maquina.Controladores.ControladorFertil.Apresentacao;

using ServicoAplicacao = Solribex.Maquina.Cadastro.ServicoAplicacao.ServicoAplicacao;

/// <summary>
/// Lógica interna para ApresentacaoTesteVolume.axaml
/// </summary>
public partial class ApresentacaoTesteVolume : UserControl
{
    public ApresentacaoTesteVolume()
    {
        InitializeComponent();
        ClickTela = new ClickTelaPixel<(double lat, double lon)>( 0 );
    }

    /// <summary>
    /// The parameterless constructor leaves _contexto and _servicoAplicacao unset; only this one
    /// supplies the context that Fechar uses.
    /// </summary>
    public ApresentacaoTesteVolume(IContexto contexto, ServicoAplicacao servicoAplicacao)
    {
        InitializeComponent();
        _contexto = contexto;
        _servicoAplicacao = servicoAplicacao;
        ClickTela = new ClickTelaPixel<(double lat, double lon)>( 0 );
    }

    /// <summary>
    /// Asks the context to stop this screen's interface first and then start the menu's, in that
    /// order.
    /// </summary>
    public void Fechar(object? sender, RoutedEventArgs e)
    {
        _contexto.Parar<IApresentacaoTesteVolume>();
        _contexto.Iniciar<IApresentacaoMenu>();
    }

    private IContexto _contexto;
    private ServicoAplicacao _servicoAplicacao;
    public string Mensagem = "";

    public ClickTelaPixel<(double lat, double lon)> ClickTela { get; private set; }
}
