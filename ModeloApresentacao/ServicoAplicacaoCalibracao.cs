namespace Solribex.Maquina.Controladores.ControladorFertil.ServicoAplicacao;

/// <summary>O serviço de calibração do controlador (tipo do modelo <c>TemplateCalibracao</c> da tela de calibração).</summary>
public interface IServicoAplicacaoCalibracao
{
}
