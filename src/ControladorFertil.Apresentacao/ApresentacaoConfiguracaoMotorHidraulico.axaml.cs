using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Templates;
using Avalonia.Data;
using Avalonia.Layout;
using Avalonia.Media;
using Avalonia.Media.Immutable;
using Solribex.Apresentacao.Avalonia.Buttons;
using Solribex.Apresentacao.Avalonia.Preview;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao;
using Solribex.Maquina.Cadastro.ServicoAplicacao.DominioControlador.ModuloFertil.TiposControlador;

namespace Solribex.Maquina.Controladores.ControladorFertil.Apresentacao
{
    public partial class ApresentacaoConfiguracaoMotorHidraulico : UserControl<ModeloApresentacaoConfiguracaoMotorHidraulico, IdentidadeTipoControladorFertil, Void>
    {
        public ApresentacaoConfiguracaoMotorHidraulico()
        {
            InitializeComponent();
        }

        private static IDataTemplate CriarTemplateConfiguracaoSalva()
        {
            return new FuncDataTemplate<object>((_, _) =>
            {
                var painel = new StackPanel();

                painel.Children.Add(new TextBlock
                {
                    FontSize = 38,
                    FontWeight = FontWeight.SemiBold,
                    Foreground = new ImmutableSolidColorBrush(0xFFFFFFFF),
                    HorizontalAlignment = HorizontalAlignment.Center,
                    Margin = new Thickness(0, 24, 0, 24),
                    Text = StringsFertil.Sucesso
                });

                painel.Children.Add(new TextBlock
                {
                    FontSize = 34,
                    FontWeight = FontWeight.Normal,
                    Foreground = new ImmutableSolidColorBrush(0xFFFFFFFF),
                    HorizontalAlignment = HorizontalAlignment.Center,
                    Margin = new Thickness(0, 0, 0, 24),
                    Text = StringsFertil.ConfigAppSalvas
                });

                var botaoFechar = new VButton
                {
                    Height = 70,
                    VCornerRadius = new CornerRadius(8),
                    VFontSize = 32,
                    VNormalBackground = new ImmutableSolidColorBrush(0xFF5DE4FF),
                    VNormalForeground = new ImmutableSolidColorBrush(0xFF000000),
                    VPressedBackground = new ImmutableSolidColorBrush(0xFF43B6DB),
                    VPressedForeground = new ImmutableSolidColorBrush(0xFF000000),
                    VText = StringsFertil.Fechar,
                    VTextHorizontalAlignment = HorizontalAlignment.Center,
                    VTextVerticalAlignment = VerticalAlignment.Center,
                    Width = 350
                };
                botaoFechar.Bind(Button.CommandProperty, new Binding("CloseDialogCommand") { ElementName = "SalvarPopUp" });
                painel.Children.Add(botaoFechar);

                return new Border
                {
                    Background = new ImmutableSolidColorBrush(0xFF101010),
                    CornerRadius = new CornerRadius(12),
                    Height = 257,
                    Width = 860,
                    Child = painel
                };
            });
        }
    }
}
