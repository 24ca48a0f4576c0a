/*
 * Edits the controller's advanced positional motor settings as nullable copies. Salvar writes them
 * back with empty fields as 0, persists the controller and shows the save popup when the view has
 * supplied one.
 */
using System.Windows.Input;
using Solribex.Maquina.Apresentacao;
using Solribex.Maquina.Cadastro.ServicoAplicacao.DominioControlador.ModuloFertil.TiposControlador;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao.Base;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao.Cadastro;

namespace Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao;

/// <summary>Tela da configuração avançada do motor posicional: zona morta, incremento máximo, PWM máximo e mínimo.</summary>
public class ModeloApresentacaoConfiguracaoMotorPosicionalAvancado : ModeloBase
{
    private readonly ModeloControladorFertil _controlador;

    public ModeloApresentacaoConfiguracaoMotorPosicionalAvancado(IdentidadeTipoControladorFertil identidade)
    {
        _controlador = ModeloControladorFertil.Obter(identidade);
        // The values are copied once here; later changes to the controller are not reflected on
        // this screen.
        var atual = _controlador.MotorPosicionalAvancado;
        (ZonaMorta, IncrementoMaximo, Maximo, Minimo) = (atual.ZonaMorta, atual.IncrementoMaximo, atual.Maximo, atual.Minimo);
        // No guard, so Salvar is always enabled, even with empty fields.
        SalvarCommand = new Comando(Salvar);
        // Both properties share one command instance, so either binding name performs the same
        // back navigation.
        VoltarCommand = ComandoVoltar = new Comando(Navegacao.Voltar);
    }

    /// <summary>
    /// Plain auto-properties: setting them from code raises no PropertyChanged.
    /// </summary>
    public float? ZonaMorta { get; set; }
    public float? IncrementoMaximo { get; set; }
    public int? Maximo { get; set; }
    public int? Minimo { get; set; }

    public Comando SalvarCommand { get; }

    public Comando VoltarCommand { get; }

    public Comando ComandoVoltar { get; }

    public ICommand? ShowPopupSalvar { get; set; }

    private void Salvar()
    {
        var atual = _controlador.MotorPosicionalAvancado;
        (atual.ZonaMorta, atual.IncrementoMaximo, atual.Maximo, atual.Minimo) = (ZonaMorta ?? 0, IncrementoMaximo ?? 0, Maximo ?? 0, Minimo ?? 0);
        _controlador.Salvar();
        // The view supplies the popup command; when it is null, nothing is shown.
        ShowPopupSalvar?.Execute(null);
    }
}
