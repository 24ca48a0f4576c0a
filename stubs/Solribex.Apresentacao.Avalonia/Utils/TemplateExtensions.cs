// Stand-in da biblioteca de controles do fabricante Solribex.Apresentacao.Avalonia (escrita a partir do uso).
using System;
using Avalonia.Controls;
using Avalonia.Controls.Templates;
using Avalonia.Markup.Xaml.Templates;

namespace Solribex.Apresentacao.Avalonia.Utils;

public static class TemplateExtensions
{
    /// <summary>Um <see cref="DataTemplate"/> de itens do tipo <typeparamref name="T"/> cuja vista <paramref name="criar"/> monta.</summary>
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
