// Stand-in for the maker's library Solribex.Maquina.Apresentacao.Avalonia: the design-time data context of the previews.
namespace Solribex.Maquina.Apresentacao.Avalonia;

/// <summary>Design-time DataContext of a preview (<c>Design.DataContext</c>); it carries no data at run time.</summary>
public class CaptureAxamlDesignDataContext
{
}
