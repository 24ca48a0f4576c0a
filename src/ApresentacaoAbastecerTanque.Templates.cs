/*
 * Builds, in code, the data templates and pop-up content for the tank-filling control. The
 * override gives the base control a template for DadosTanqueProdutos, and that template's content
 * comes from the three-product template already registered in DataTemplates. The other factories
 * wrap sibling controls, their first data template or named resources, so each call yields fresh
 * instances. The unsaved-changes pop-up is assembled control by control. Each of its two buttons
 * closes the enclosing DialogHost through a bound command and also runs its own click handler.
 */
using System.Linq;
using Avalonia.Controls;
using Avalonia.Controls.Templates;
using Avalonia.Input;
using Avalonia.Markup.Xaml.Templates;
using Solribex.Apresentacao.Avalonia;
using Solribex.Apresentacao.Avalonia.PopUp.DialogHostComp;
using Solribex.Apresentacao.Avalonia.Utils;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao.Base;

namespace Solribex.Maquina.Controladores.ControladorFertil.Apresentacao;

public partial class ApresentacaoAbastecerTanque : Solribex.Apresentacao.Avalonia.Preview.UserControl<ModeloApresentacaoAbastecerTanque, EntradaAbastecerTanque, SaidaAbastecerTanque>
{
	protected override DataTemplate? CarregarDataTemplate()
	{
		// The data argument is ignored, so every build creates the content anew by building the
		// three-product template.
		return this.TemplatePara<DadosTanqueProdutos>(_ => ConteudoDadosTanqueProdutos());
	}

	/// <summary>
	/// Passes null as the data item, so nothing from the template argument reaches the built
	/// content; the null-forgiving operator assumes Build returns a control.
	/// </summary>
	private Control ConteudoDadosTanqueProdutos() => CriarTemplateTresProdutos().Build(null)!;

	/// <summary>
	/// Creates a whole success control only to take its first data template; if that collection
	/// were empty, the index would throw.
	/// </summary>
	private IDataTemplate CriarPopUpAbastecer() => new ApresentacaoAbastecerTanqueSucesso().DataTemplates[0];

	/// <summary>
	/// Both lambda arguments are discarded, so each build returns a new pop-up tree whatever the
	/// item is.
	/// </summary>
	private IDataTemplate CriarPopupPerguntarSeVoltarSemSalvar() => new FuncDataTemplate<object>((_, _) => ConteudoPopupPerguntarSeVoltarSemSalvar());

	/// <summary>
	/// Each build yields a separate one-product control instance.
	/// </summary>
	private IDataTemplate CriarTemplateUmProduto() => new FuncDataTemplate<DadosTanqueProdutos>((_, _) => new ApresentacaoAbastecerTanqueUmProduto());

	/// <summary>
	/// Picks the first DataTemplate whose DataType is exactly DadosTanqueProdutos; a template
	/// declared for a derived type does not match, and First throws InvalidOperationException when
	/// no template matches.
	/// </summary>
	private IDataTemplate CriarTemplateTresProdutos() => DataTemplates.OfType<DataTemplate>().First(t => t.DataType == typeof(DadosTanqueProdutos));

	/// <summary>
	/// Instantiates a card control only to reach its CartaoTanque control template, builds that
	/// template with the toggle button as templated parent and returns just the root control of the
	/// result.
	/// </summary>
	private Control CriarConteudoTankCard(Avalonia.Controls.Primitives.ToggleButton botao, INameScope nomes) => ((IControlTemplate)new ApresentacaoAbastecerTanqueCartao().Resources["CartaoTanque"]!).Build(botao)!.Result;

	/// <summary>
	/// Reads the PainelItensHorizontal resource as a panel template; Build may yield null, so
	/// callers must handle a missing panel.
	/// </summary>
	private Panel? CriarPainelItens() => ((ITemplate<Panel?>)new ApresentacaoAbastecerTanqueCartao().Resources["PainelItensHorizontal"]!).Build();

	protected Control ConteudoPopupPerguntarSeVoltarSemSalvar()
	{
		// The Command binding looks up the nearest DialogHost ancestor, so the click closes the
		// dialog only when this content is hosted inside a DialogHost.
		var botaoNao = new Solribex.Apresentacao.Avalonia.Buttons.VButton
		{
			[!Button.CommandProperty] = new Avalonia.Data.Binding(nameof(DialogHost.CloseDialogCommand)) { RelativeSource = new Avalonia.Data.RelativeSource(Avalonia.Data.RelativeSourceMode.FindAncestor) { AncestorType = typeof(DialogHost) } },
			FontSize = 36,
			FontWeight = Avalonia.Media.FontWeight.SemiBold,
			Height = 70,
			Margin = new Avalonia.Thickness(0, 0, 32, 0),
			VCornerRadius = new Avalonia.CornerRadius(8, 8, 8, 8),
			VNormalBackground = new Avalonia.Media.Immutable.ImmutableSolidColorBrush(Avalonia.Media.Color.FromUInt32(4293914607)),
			VNormalForeground = new Avalonia.Media.Immutable.ImmutableSolidColorBrush(Avalonia.Media.Color.FromUInt32(4278190080)),
			VPressedBackground = new Avalonia.Media.Immutable.ImmutableSolidColorBrush(Avalonia.Media.Color.FromUInt32(4282627803)),
			VPressedForeground = new Avalonia.Media.Immutable.ImmutableSolidColorBrush(Avalonia.Media.Color.FromUInt32(4278190080)),
			VText = StringsFertil.Nao,
			VTextHorizontalAlignment = Avalonia.Layout.HorizontalAlignment.Center,
			VTextVerticalAlignment = Avalonia.Layout.VerticalAlignment.Center,
			Width = 350
		};
		// Registered as a routed Click handler, so one click runs PopUpSairSemSalvar and also
		// executes the bound close command.
		botaoNao.AddHandler(Button.ClickEvent, PopUpSairSemSalvar);

		// Styled like the first button except for its normal background and the missing right
		// margin, because it is the last item in the row.
		var botaoAbastecer = new Solribex.Apresentacao.Avalonia.Buttons.VButton
		{
			[!Button.CommandProperty] = new Avalonia.Data.Binding(nameof(DialogHost.CloseDialogCommand)) { RelativeSource = new Avalonia.Data.RelativeSource(Avalonia.Data.RelativeSourceMode.FindAncestor) { AncestorType = typeof(DialogHost) } },
			FontSize = 36,
			FontWeight = Avalonia.Media.FontWeight.SemiBold,
			Height = 70,
			VCornerRadius = new Avalonia.CornerRadius(8, 8, 8, 8),
			VNormalBackground = new Avalonia.Media.Immutable.ImmutableSolidColorBrush(Avalonia.Media.Color.FromUInt32(4284343551)),
			VNormalForeground = new Avalonia.Media.Immutable.ImmutableSolidColorBrush(Avalonia.Media.Color.FromUInt32(4278190080)),
			VPressedBackground = new Avalonia.Media.Immutable.ImmutableSolidColorBrush(Avalonia.Media.Color.FromUInt32(4282627803)),
			VPressedForeground = new Avalonia.Media.Immutable.ImmutableSolidColorBrush(Avalonia.Media.Color.FromUInt32(4278190080)),
			VText = StringsFertil.Abastecer,
			VTextHorizontalAlignment = Avalonia.Layout.HorizontalAlignment.Center,
			VTextVerticalAlignment = Avalonia.Layout.VerticalAlignment.Center,
			Width = 350
		};
		// A click on this button runs PopUpSalvarAntesDeVoltar alongside the bound close command.
		botaoAbastecer.AddHandler(Button.ClickEvent, PopUpSalvarAntesDeVoltar);

		// The Grid stacks two borders in the same cell, and ZIndex 4 keeps the 860 by 293 message
		// panel above the backdrop.
		return
			new Grid
			{
				HorizontalAlignment = Avalonia.Layout.HorizontalAlignment.Center,
				VerticalAlignment = Avalonia.Layout.VerticalAlignment.Center,
				Children =
				{
					new Border
					{
						// A 1280 by 800 backdrop, blurred by 30 and drawn at 0.8 opacity, dims
						// what lies behind the message; the blur effect is parsed from text with
						// the invariant culture.
						Background = new Avalonia.Media.Immutable.ImmutableSolidColorBrush(Avalonia.Media.Color.FromUInt32(4279447105)),
						Effect = (Avalonia.Media.IEffect?)new Avalonia.Media.EffectConverter().ConvertFrom(null, System.Globalization.CultureInfo.InvariantCulture, "blur(30)"),
						Height = 800,
						Opacity = 0.8,
						Width = 1280
					},
					new Border
					{
						Background = new Avalonia.Media.Immutable.ImmutableSolidColorBrush(Avalonia.Media.Color.FromUInt32(4279242768)),
						CornerRadius = new Avalonia.CornerRadius(12, 12, 12, 12),
						Height = 293,
						Width = 860,
						ZIndex = 4,
						Child = new StackPanel
						{
							Children =
							{
								new TextBlock
								{
									// The title takes a 24 margin above and below, which separates
									// it from the edge and from the wrapping message text.
									FontSize = 38,
									FontWeight = Avalonia.Media.FontWeight.SemiBold,
									HorizontalAlignment = Avalonia.Layout.HorizontalAlignment.Center,
									Margin = new Avalonia.Thickness(0, 24, 0, 24),
									Foreground = new Avalonia.Media.Immutable.ImmutableSolidColorBrush(Avalonia.Media.Color.FromUInt32(4294967295)),
									Text = StringsFertil.PopUpTitleAviso
								},
								new TextBlock
								{
									FontSize = 30,
									FontWeight = Avalonia.Media.FontWeight.Normal,
									HorizontalAlignment = Avalonia.Layout.HorizontalAlignment.Center,
									Foreground = new Avalonia.Media.Immutable.ImmutableSolidColorBrush(Avalonia.Media.Color.FromUInt32(4294967295)),
									Text = StringsFertil.AbastecimentoTanquePopUpNaoSalvar,
									TextWrapping = Avalonia.Media.TextWrapping.Wrap
								},
								new StackPanel
								{
									HorizontalAlignment = Avalonia.Layout.HorizontalAlignment.Center,
									Margin = new Avalonia.Thickness(32d, 32d, 32d, 32d),
									Orientation= Avalonia.Layout.Orientation.Horizontal,
									Children =
									{
										botaoNao,
										botaoAbastecer
									}
								}
							}
						}
					}
				}
			};
	}
}
