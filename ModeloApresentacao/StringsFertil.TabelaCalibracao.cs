/*
 * Holds the fixed Portuguese labels used by the calibration table screen, as part of the shared
 * StringsFertil constants.
 */
namespace Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao;

public static partial class StringsFertil
{
    public const string Coleta = "Coleta";
    public const string DesvioPercentual = "Desvio (%)";
    public const string KgPorVolta = "kg/volta";
    public const string TabelaDeCalibracao = "Tabela de calibração";
    public const string Voltas = "Voltas";
}
