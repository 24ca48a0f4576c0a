using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Runtime.CompilerServices;

using Avalonia.Data.Converters;
using Avalonia.Utilities;

namespace Solribex.Maquina.Controladores.ControladorFertil.Apresentacao.Converters
{
    // Converter simples para paginar um IEnumerable
    public class TakeItemsConverter : IValueConverter
    {
        // Cada coleção devolvida guarda quem a atualiza; a fonte só a conhece por uma assinatura fraca, então a que a ligação
        // deixou de usar não fica presa à fonte nem é refeita a cada mudança.
        private static readonly ConditionalWeakTable<ObservableCollection<object>, IWeakEventSubscriber<NotifyCollectionChangedEventArgs>> Assinantes = new();

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is not IEnumerable source)
                return value;

            if (!int.TryParse(parameter?.ToString(), out var count) || count <= 0)
                return value;

            // Se a fonte implementar INotifyCollectionChanged, subscreve e retorna uma ObservableCollection por instância
            if (source is INotifyCollectionChanged incc)
            {
                // Prepara coleção inicial
                var initial = source.Cast<object>().Take(count).ToList();
                var result = new ObservableCollection<object>(initial);

                // Handler que recalcula e atualiza o result
                var handler = new NotifyCollectionChangedEventHandler((s, e) =>
                {
                    try
                    {
                        var items = source.Cast<object>().Take(count).ToList();
                        result.Clear();
                        foreach (var it in items)
                            result.Add(it);
                    }
                    catch
                    {
                        // ignora exceções para evitar crashes na UI
                    }
                });

                var assinante = new TargetWeakEventSubscriber<ObservableCollection<object>, NotifyCollectionChangedEventArgs>(result, (_, s, _, e) => handler(s, e));
                Assinantes.Add(result, assinante);
                WeakEvents.CollectionChanged.Subscribe(incc, assinante);

                return result;
            }

            // Sem notificação, apenas retorna snapshot
            return source.Cast<object>().Take(count).ToList();
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value;
        }
    }
}
