// Stand-in da biblioteca de controles do fabricante Solribex.Apresentacao.Avalonia (escrita a partir do uso).
using System;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Presenters;
using Avalonia.Controls.Primitives;
using Avalonia.Controls.Templates;
using Avalonia.Media.Immutable;

namespace Solribex.Apresentacao.Avalonia.Controles;

/// <summary>Cartão: caixa arredondada com o Header sobre o Content.</summary>
public class CardBox : HeaderedContentControl
{
    static CardBox()
    {
        TemplateProperty.OverrideDefaultValue<CardBox>(new FuncControlTemplate<CardBox>((dono, escopo) =>
        {
            var cabecalho = new ContentPresenter
            {
                Name = "PART_HeaderPresenter",
                FontSize = 32,
                Margin = new Thickness(0, 0, 0, 12),
                [!ContentPresenter.ContentProperty] = dono[!HeaderProperty],
                [!ContentPresenter.ContentTemplateProperty] = dono[!HeaderTemplateProperty],
            };
            var conteudo = new ContentPresenter
            {
                Name = "PART_ContentPresenter",
                [!ContentPresenter.ContentProperty] = dono[!ContentProperty],
                [!ContentPresenter.ContentTemplateProperty] = dono[!ContentTemplateProperty],
            };
            DockPanel.SetDock(cabecalho, Dock.Top);
            escopo.Register(cabecalho.Name, cabecalho);
            escopo.Register(conteudo.Name, conteudo);
            return new Border
            {
                CornerRadius = new CornerRadius(16),
                Padding = new Thickness(16),
                Background = new ImmutableSolidColorBrush(0xFF101010),
                Child = new DockPanel { Children = { cabecalho, conteudo } },
            };
        }));
    }

    protected override Type StyleKeyOverride => typeof(CardBox);
}
