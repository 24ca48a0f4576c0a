namespace Solribex.Maquina.Controladores.ControladorFertil.Apresentacao.Componentes;

/// <summary>As páginas do <see cref="InfoMetaFertil3P"/>, na ordem do carrossel.</summary>
public enum PartesMetaFertil
{
    Doses,
    Tanque,
    Produto,
}
