/*
 * Builds the content of the popup shown when a volume test is saved. It is a fixed-size rounded
 * border holding a vertically centred stack: a bold title, a message and a close button, with
 * texts from StringsFertil. The button closes the popup through the DialogHost it ends up inside.
 * A data template is also provided whose builder delegates to ConstruirConteudoSalvarTeste.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Documents;
using Avalonia.Controls.Templates;
using Avalonia.Data;
using Avalonia.Input;
using Avalonia.Layout;
using Avalonia.Media;
using Avalonia.Media.Immutable;
using Solribex.Apresentacao;
using Solribex.Apresentacao.Avalonia.Buttons;
using Solribex.Apresentacao.Avalonia.PopUp.DialogHostComp;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao;
using Solribex.Mathematics.Model;

namespace Solribex.Maquina.Controladores.ControladorFertil.Apresentacao;

public partial class ApresentacaoTesteVolume : UserControl
{
    private Border CriarConteudoSalvarTestePopUp()
    {
        var titulo = new TextBlock
        {
            FontSize = 38,
            FontWeight = FontWeight.Bold,
            Foreground = new ImmutableSolidColorBrush(CorBranco),
            HorizontalAlignment = HorizontalAlignment.Center,
            Margin = new Thickness(0, 0, 0, 24)
        };
        // The title is assembled from three inlines, so a title text of "Salvo" renders as "Salvo
        // !", with a space before the exclamation mark.
        titulo.Inlines.Add(new Run { Text = StringsFertil.PopUpSalvarTesteTitulo });
        titulo.Inlines.Add(" ");
        titulo.Inlines.Add(new Run { Text = "!" });

        var texto = new TextBlock
        {
            FontSize = 32,
            FontWeight = FontWeight.Normal,
            Foreground = new ImmutableSolidColorBrush(CorBranco),
            HorizontalAlignment = HorizontalAlignment.Center,
            Margin = new Thickness(0, 0, 0, 24),
            Text = StringsFertil.PopUpSalvarTesteText
        };

        var botaoFechar = new VButton
        {
            Height = 70,
            VCornerRadius = new CornerRadius(8),
            VNormalBackground = new ImmutableSolidColorBrush(0xFF5DE4FF),
            VNormalForeground = new ImmutableSolidColorBrush(CorPreto),
            VFontSize = 32,
            VPressedBackground = new ImmutableSolidColorBrush(0xFF43B6DB),
            VPressedForeground = new ImmutableSolidColorBrush(CorPreto),
            VText = StringsFertil.PopUpSalvarTesteFechar,
            VTextHorizontalAlignment = HorizontalAlignment.Center,
            VTextVerticalAlignment = VerticalAlignment.Center,
            Width = 350
        };
        // Binds Command by property name to the CloseDialogCommand of the nearest DialogHost
        // ancestor. The lookup only resolves once the button sits inside a DialogHost's tree, so
        // pressing it closes whichever dialog is hosting this content.
        botaoFechar.Bind(Button.CommandProperty, new Binding(DialogHost.CloseDialogCommandProperty.Name)
        {
            RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor) { AncestorType = typeof(DialogHost) }
        });

        var painel = new StackPanel
        {
            VerticalAlignment = VerticalAlignment.Center
        };
        painel.Children.Add(titulo);
        painel.Children.Add(texto);
        painel.Children.Add(botaoFechar);

        // The size is fixed at 860 by 257. The 24-unit bottom margins on the title and the message
        // set the spacing between the three stacked children.
        return new Border
        {
            Background = new ImmutableSolidColorBrush(0xFF101010),
            CornerRadius = new CornerRadius(12),
            Height = 257,
            Width = 860,
            Child = painel
        };
    }

    private IDataTemplate CriarModeloSalvarTeste()
    {
        // Both the data item and the name scope are ignored, so any content object gives the same
        // layout. ConstruirConteudoSalvarTeste is called each time the template builds, so each
        // use gets its own controls.
        return new FuncDataTemplate<object>((_, _) => ConstruirConteudoSalvarTeste());
    }
}
