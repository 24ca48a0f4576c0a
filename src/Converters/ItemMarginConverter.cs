/*
 * Gives each ConfiguracaoSecao 2 units of left and right margin, except the last item in its
 * collection, so no gap trails the row.
 */
using Avalonia;
using Avalonia.Data.Converters;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using Solribex.Maquina.Apresentacao.ModeloApresentacao.GerenciarControladores;
namespace Solribex.Maquina.Controladores.ControladorFertil.Apresentacao.Converters;

public class ItemMarginConverter : IMultiValueConverter
{
    public object Convert(
        IList<object> values,
        Type targetType,
        object parameter,
        CultureInfo culture)
    {
        // Expects the item first and its containing collection second.
        if (values[0] is ConfiguracaoSecao item &&
            values[1] is ObservableCollection<ConfiguracaoSecao> collection)
        {
            int index = collection.IndexOf(item);
            // With three items, indexes 0 and 1 get the margin and index 2 gets none; a missing
            // item gives -1, which matches only an empty collection.
            if (index == collection.Count - 1)
            {
                // ultimo item -> sem margem
                return new Thickness(0, 0, 0, 0);
            }
            else
            {
                // demais itens -> margem
                return new Thickness(2, 0, 2, 0);
            }
        }

        // Values of other types get no margin.
        return new Thickness(0, 0, 0, 0);
    }
}
