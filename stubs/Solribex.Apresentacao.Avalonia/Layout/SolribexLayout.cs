// Stand-in da biblioteca de controles do fabricante Solribex.Apresentacao.Avalonia (escrita a partir do uso).
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Presenters;
using Avalonia.Controls.Templates;
using Avalonia.Layout;
using Avalonia.LogicalTree;
using Avalonia.Media;
using Avalonia.Media.Immutable;

namespace Solribex.Apresentacao.Avalonia.Layout;

/// <summary>
/// A moldura de uma tela: o <see cref="Title"/> numa barra em cima, o conteúdo no meio e
/// <see cref="FooterContent"/> (em geral os botões) embaixo.
/// </summary>
public class SolribexLayout : ContentControl
{
    public static readonly StyledProperty<string?> TitleProperty = AvaloniaProperty.Register<SolribexLayout, string?>(nameof(Title));
    public static readonly StyledProperty<object?> FooterContentProperty = AvaloniaProperty.Register<SolribexLayout, object?>(nameof(FooterContent));

    static SolribexLayout()
    {
        BackgroundProperty.OverrideDefaultValue<SolribexLayout>(new ImmutableSolidColorBrush(0xFF040404));
        TemplateProperty.OverrideDefaultValue<SolribexLayout>(new FuncControlTemplate<SolribexLayout>((dono, escopo) =>
        {
            var titulo = new TextBlock
            {
                Name = "PART_Titulo",
                FontSize = 32,
                FontWeight = FontWeight.Medium,
                Foreground = new ImmutableSolidColorBrush(0xFF5DE4FF),
                HorizontalAlignment = HorizontalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Center,
                [!TextBlock.TextProperty] = dono[!TitleProperty],
            };
            var barra = new Border { Height = 64, Background = new ImmutableSolidColorBrush(0xFF000000), Child = titulo };

            var conteudo = new ContentPresenter
            {
                Name = "PART_ContentPresenter",
                [!ContentPresenter.ContentProperty] = dono[!ContentProperty],
                [!ContentPresenter.ContentTemplateProperty] = dono[!ContentTemplateProperty],
            };
            Grid.SetRow(conteudo, 1);

            var rodape = new ContentPresenter
            {
                Name = "PART_FooterPresenter",
                [!ContentPresenter.ContentProperty] = dono[!FooterContentProperty],
            };
            Grid.SetRow(rodape, 2);

            escopo.Register(titulo.Name, titulo);
            escopo.Register(conteudo.Name, conteudo);
            escopo.Register(rodape.Name, rodape);
            return new Border
            {
                [!Border.BackgroundProperty] = dono[!BackgroundProperty],
                Child = new Grid { RowDefinitions = new RowDefinitions("Auto,*,Auto"), Children = { barra, conteudo, rodape } },
            };
        }));
    }

    /// <summary>O texto da barra do título.</summary>
    public string? Title { get => GetValue(TitleProperty); set => SetValue(TitleProperty, value); }

    /// <summary>O que se mostra embaixo da tela.</summary>
    public object? FooterContent { get => GetValue(FooterContentProperty); set => SetValue(FooterContentProperty, value); }

    protected override void OnPropertyChanged(AvaloniaPropertyChangedEventArgs change)
    {
        base.OnPropertyChanged(change);
        if (change.Property == FooterContentProperty)
        {
            if (change.OldValue is ILogical antigo)
                LogicalChildren.Remove(antigo);
            if (change.NewValue is ILogical novo)
                LogicalChildren.Add(novo);
        }
    }
}
