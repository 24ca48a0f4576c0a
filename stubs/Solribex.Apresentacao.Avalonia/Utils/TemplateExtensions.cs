// Stand-in for the maker's control library Solribex.Apresentacao.Avalonia (written from its callers).
using System;
using Avalonia.Controls;
using Avalonia.Controls.Templates;
using Avalonia.Markup.Xaml.Templates;

namespace Solribex.Apresentacao.Avalonia.Utils;

public static class TemplateExtensions
{
    /// <summary>A <see cref="DataTemplate"/> for items of type <typeparamref name="T"/> whose view <paramref name="criar"/> builds.</summary>
    public static DataTemplate TemplatePara<T>(this Control dono, Func<T, Control> criar) => new ModeloPara<T>(criar);

    private sealed class ModeloPara<T> : DataTemplate, IRecyclingDataTemplate
    {
        private readonly Func<T, Control> criar;

        public ModeloPara(Func<T, Control> criar)
        {
            this.criar = criar;
            DataType = typeof(T);
        }

        Control? ITemplate<object?, Control?>.Build(object? dado) => dado is T valor ? criar(valor) : null;

        Control? IRecyclingDataTemplate.Build(object? dado, Control? existente) => dado is T valor ? criar(valor) : null;
    }
}
