/*
 * Holds the title label for the calibration test screen.
 */
namespace Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao;

public static partial class StringsFertil
{
    public const string TesteDeCalibracao = "Teste de calibração";
}
