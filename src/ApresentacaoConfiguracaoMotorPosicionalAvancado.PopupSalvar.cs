/*
 * Builds the content of a popup that confirms settings were saved, as part of a partial user
 * control. The data template from CriarTemplateSucesso calls CriarConteudoSucesso, which stacks a
 * vector icon, two white text lines and a close button inside a dark rounded 860×257 border. The
 * close button looks up the control's "SalvarPopUp" DialogHost to borrow its close-dialog command,
 * and it also raises FecharPopUp_OnClick on click.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Templates;
using Avalonia.Layout;
using Avalonia.Media;
using Solribex.Apresentacao.Avalonia.Buttons;
using Solribex.Apresentacao.Avalonia.PopUp.DialogHostComp;
using Solribex.Apresentacao.Avalonia.Preview;
using Solribex.Maquina.Cadastro.ServicoAplicacao.DominioControlador.ModuloFertil.TiposControlador;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao;

namespace Solribex.Maquina.Controladores.ControladorFertil.Apresentacao;

public partial class ApresentacaoConfiguracaoMotorPosicionalAvancado : UserControl<ModeloApresentacaoConfiguracaoMotorPosicionalAvancado, IdentidadeTipoControladorFertil, Void>
{
    /// <summary>
    /// SVG-style path markup that StreamGeometry.Parse turns into the icon shape; its coordinates
    /// are scaled down to the 60×60 PathIcon.
    /// </summary>
    private const string DadosIconeSucesso =
        "M150.523 12.9082H12.5674L5.20996 0H156.962L150.523 12.9082Z " +
        "M11.645 142.659L149.601 142.659L156.958 155.567L5.20654 155.567L11.645 142.659Z " +
        "M150.417 21.2918C162.999 66.6964 163.388 91.8684 150.417 136.255H9.70215C-3.22264 91.7643 -3.2453 66.5933 9.70215 21.2918H150.417ZM39.8281 49.535C39.8283 71.5928 55.5199 89.7049 74.9775 89.7049V112.66C74.9775 115.888 77.1743 118.398 79.8418 118.398C82.3525 118.398 85.0205 115.888 85.0205 112.66V89.7049C85.0203 67.6472 69.1717 49.5352 49.8711 49.535H39.8281ZM110.127 38.0575C96.7891 38.0576 85.3339 46.4863 79.3711 58.8602C83.6078 64.2402 86.9038 70.8754 88.6299 78.0487C106.361 76.0758 120.17 58.8599 120.17 38.0575H110.127Z";

    private static Geometry CriarIconeSucesso()
    {
        // Parses the string each time it is called, so every built popup gets its own Geometry
        // instance.
        return StreamGeometry.Parse(DadosIconeSucesso);
    }

    private IDataTemplate CriarTemplateSucesso()
    {
        // The predicate accepts any data item, so this template always matches, and each build
        // creates fresh controls.
        return new FuncDataTemplate(_ => true, (_, _) => CriarConteudoSucesso());
    }

    private Control CriarConteudoSucesso()
    {
        var painel = new StackPanel();
        painel.Children.Add(new PathIcon { Data = CriarIconeSucesso(), Foreground = Brushes.White, Width = 60, Height = 60, Margin = new Thickness(0, 16, 0, 0) });

        painel.Children.Add(new TextBlock
        {
            FontSize = 38,
            FontWeight = FontWeight.SemiBold,
            Foreground = Brushes.White,
            HorizontalAlignment = HorizontalAlignment.Center,
            Margin = new Thickness(0, 24, 0, 24),
            Text = StringsFertil.Sucesso
        });

        painel.Children.Add(new TextBlock
        {
            FontSize = 34,
            FontWeight = FontWeight.Normal,
            Foreground = Brushes.White,
            HorizontalAlignment = HorizontalAlignment.Center,
            Margin = new Thickness(0, 0, 0, 24),
            Text = StringsFertil.ConfigAppSalvas
        });

        var botaoFechar = new VButton
        {
            Height = 70,
            VCornerRadius = new CornerRadius(8),
            VFontSize = 32,
            VNormalBackground = new SolidColorBrush(Color.Parse("#5DE4FF")),
            VNormalForeground = new SolidColorBrush(Color.Parse("#000000")),
            VPressedBackground = new SolidColorBrush(Color.Parse("#43B6DB")),
            VPressedForeground = new SolidColorBrush(Color.Parse("#000000")),
            VText = StringsFertil.Fechar,
            VTextHorizontalAlignment = HorizontalAlignment.Center,
            VTextVerticalAlignment = VerticalAlignment.Center,
            Width = 350
        };

        // Looked up by name at build time; if no DialogHost with that name exists, the button gets
        // no command, but its Click handler still runs.
        var salvarPopUp = this.FindControl<DialogHost>("SalvarPopUp");
        if (salvarPopUp != null)
        {
            // Binding to the observable rather than copying the value keeps the button in step if
            // the DialogHost replaces its close command.
            botaoFechar.Bind(Button.CommandProperty, salvarPopUp.GetObservable(DialogHost.CloseDialogCommandProperty));
        }

        // Runs together with the bound command when the button is clicked, so closing the dialog
        // and this handler both happen.
        botaoFechar.Click += FecharPopUp_OnClick;
        painel.Children.Add(botaoFechar);

        return new Border
        {
            Background = new SolidColorBrush(Color.Parse("#101010")),
            CornerRadius = new CornerRadius(12),
            Height = 257,
            Width = 860,
            Child = painel
        };
    }
}
