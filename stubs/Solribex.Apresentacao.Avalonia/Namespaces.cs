// Stand-in for the maker's control library Solribex.Apresentacao.Avalonia (written from its callers).
// Namespaces that the callers only import (using / xmlns) and from which they use no type:
// each holds one internal placeholder so that the namespace exists.

namespace Solribex.Apresentacao.Avalonia.Apresentacao { internal static class EspacoDeNomes { } }
namespace Solribex.Apresentacao.Avalonia.Base { internal static class EspacoDeNomes { } }
namespace Solribex.Apresentacao.Avalonia.Cartao { internal static class EspacoDeNomes { } }
namespace Solribex.Apresentacao.Avalonia.CheckBoxes { internal static class EspacoDeNomes { } }
namespace Solribex.Apresentacao.Avalonia.Controles.Entradas { internal static class EspacoDeNomes { } }
namespace Solribex.Apresentacao.Avalonia.Controles.Janela { internal static class EspacoDeNomes { } }
namespace Solribex.Apresentacao.Avalonia.Custom.Controls { internal static class EspacoDeNomes { } }
namespace Solribex.Apresentacao.Avalonia.DataGrid.Columns { internal static class EspacoDeNomes { } }
namespace Solribex.Apresentacao.Avalonia.Entradas { internal static class EspacoDeNomes { } }
namespace Solribex.Apresentacao.Avalonia.MVVM { internal static class EspacoDeNomes { } }
namespace Solribex.Apresentacao.Avalonia.Paineis { internal static class EspacoDeNomes { } }
namespace Solribex.Apresentacao.Avalonia.Popup { internal static class EspacoDeNomes { } }
namespace Solribex.Apresentacao.Avalonia.PopUp.Cartao { internal static class EspacoDeNomes { } }
namespace Solribex.Apresentacao.Avalonia.Popups.PopSolribex { internal static class EspacoDeNomes { } }
namespace Solribex.Apresentacao.Avalonia.Presentation { internal static class EspacoDeNomes { } }
namespace Solribex.Apresentacao.Avalonia.Resources.Theme { internal static class EspacoDeNomes { } }
namespace Solribex.Apresentacao.Avalonia.Telas { internal static class EspacoDeNomes { } }
namespace Solribex.Apresentacao.Avalonia.Texts { internal static class EspacoDeNomes { } }
namespace Solribex.Apresentacao.Avalonia.Theme { internal static class EspacoDeNomes { } }
namespace Solribex.Apresentacao.Avalonia.Visualizadores { internal static class EspacoDeNomes { } }
