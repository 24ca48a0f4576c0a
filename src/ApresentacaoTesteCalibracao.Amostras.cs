/*
 * Handles the Salvar button and builds the layout for one sample row. The click opens the
 * SalvarTeste confirmation popup only when the presentation model allows saving. Build_13 returns
 * a two-column grid whose texts bind to Numero and Peso of the row's data context.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Controls.Documents;
using Avalonia.Data;
using Avalonia.Layout;
using Solribex.Apresentacao.Avalonia.Preview;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao.Cadastro;

namespace Solribex.Maquina.Controladores.ControladorFertil.Apresentacao;

public partial class ApresentacaoTesteCalibracao : UserControl<ModeloApresentacaoTesteCalibracao, ModeloControladorFertil, Void>
{
	private const string CORNOTIFICACAOERRO = "#FFFF575D";
	private const string CORNOTIFICACAOERROTEXTO = "#FF040404";

	/// <summary>Botão Salvar: pede a confirmação no popup SalvarTeste.</summary>
	private void Salvar_Click(object? sender, RoutedEventArgs e) => Submit();

	private void Submit()
	{
		// A null ModeloApresentacao or PodeSalvar false fails the pattern, so nothing opens.
		if (ModeloApresentacao is { PodeSalvar: true })
			SalvarTeste.OpenDialogCommand.Execute(null);
	}

	private static partial class XamlClosure_13
	{
		/// <summary>O contexto com que a tela constrói os seus conteúdos (o que o compilador de XAML passaria).</summary>
		public sealed class XamlIlContext(ApresentacaoTesteCalibracao raiz) : System.IServiceProvider
		{
			public ApresentacaoTesteCalibracao RootObject => raiz;

			/// <summary>
			/// Answers with itself for its own type or any type it derives from or implements,
			/// otherwise null.
			/// </summary>
			public object? GetService(System.Type tipo) => tipo.IsInstanceOfType(this) ? this : null;
		}

		/// <summary>
		/// Yields null when the provider holds no such context.
		/// </summary>
		private static XamlIlContext CreateContext(System.IServiceProvider servicos) => (XamlIlContext)servicos.GetService(typeof(XamlIlContext))!;

		public static object Build_13(System.IServiceProvider servicos)
		{
			// The star column takes the leftover width, and the Auto column fits the weight text.
			var grade = new Grid
			{
				ColumnDefinitions = new ColumnDefinitions("*,Auto")
			};

			var rotulo = new TextBlock();
			rotulo.Classes.Add("Rotulo");
			Grid.SetColumn(rotulo, 0);
			rotulo.Inlines.Add(new Run { Text = "Coleta " });
			rotulo.Inlines.Add(" ");
			var numero = new Run();
			// With no source set, the path resolves against the row's data context.
			numero.Bind(Run.TextProperty, new Binding("Numero"));
			rotulo.Inlines.Add(numero);
			grade.Children.Add(rotulo);

			var valor = new TextBlock
			{
				HorizontalAlignment = HorizontalAlignment.Right
			};
			valor.Classes.Add("Valor");
			valor.Classes.Add("Verde");
			Grid.SetColumn(valor, 1);
			var peso = new Run();
			peso.Bind(Run.TextProperty, new Binding("Peso"));
			valor.Inlines.Add(peso);
			// For Peso 12.5 the block reads "12.5" followed by spaces and "Kg".
			valor.Inlines.Add(" ");
			valor.Inlines.Add(new Run { Text = " Kg" });
			grade.Children.Add(valor);

			return grade;
		}
	}
}
