// O que os modelos (templates) dos componentes de status chamam, como o compilador de XAML os gera:
// o contexto (CreateContext), os setters, as propriedades dos caminhos das ligações, os modelos da faixa de sensores
// (Build_3..Build_8) e os estilos que dão a cada componente o seu modelo. Aninhados na classe dos modelos, para não
// repetir os tipos CompiledAvaloniaXaml.XamlIl* que o compilador de XAML emite.
using System;
using System.Collections.Generic;
using System.Linq;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Controls.Shapes;
using Avalonia.Data;
using Avalonia.Data.Core;
using Avalonia.Layout;
using Avalonia.Markup.Xaml;
using Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings;
using Avalonia.Markup.Xaml.Templates;
using Avalonia.Markup.Xaml.XamlIl.Runtime;
using Avalonia.Media;
using Avalonia.Media.Immutable;
using Avalonia.Styling;
using Solribex.Apresentacao.Avalonia.Expanders;
using Solribex.Maquina.Cadastro.ServicoAplicacao.DominioControlador.ModuloFertil.Sensores;
using Solribex.Maquina.Controladores.ControladorFertil.Apresentacao.Componentes;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao.Cadastro;

namespace CompiledAvaloniaXaml
{
    public partial class AvaloniaResources
    {
        /// <summary>Dá a cada componente de status, em <paramref name="estilos"/>, o seu modelo.</summary>
        public static unsafe void AdicionarModelos(Styles estilos)
        {
            // Without outer services the context makes its own NameScope. estilos is pushed and
            // never popped, so it stays the outermost parent for every template built through this
            // context.
            var contexto = new XamlIlContext.Context<Styles>(null, estilos);
            contexto.PushParent(estilos);
            // Each entry ties a control type to the static method that builds its template. The
            // pointer must target a static method taking IServiceProvider and returning object;
            // the cast to nint does not check that signature.
            estilos.Add(Estilo<InfoDoseFertil1P>(contexto, (nint)(delegate*<IServiceProvider, object>)&XamlClosure_16.Build_2));
            estilos.Add(Estilo<InfoDoseFertil2P>(contexto, (nint)(delegate*<IServiceProvider, object>)&XamlClosure_17.Build_2));
            estilos.Add(Estilo<InfoDoseFertil3P>(contexto, (nint)(delegate*<IServiceProvider, object>)&XamlClosure_18.Build_2));
            estilos.Add(Estilo<InfoMetaFertil3P>(contexto, (nint)(delegate*<IServiceProvider, object>)&XamlClosure_19.Build_2));
            estilos.Add(Estilo<InfoTempoFertil>(contexto, (nint)(delegate*<IServiceProvider, object>)&XamlClosure_20.Build_1));
        }

        /// <summary>
        /// OfType matches only controls whose style key is exactly T, not subclasses. The template
        /// content is deferred: the builder runs each time the template is applied, with contexto
        /// as its parent services.
        /// </summary>
        internal static Style Estilo<T>(XamlIlContext.Context<Styles> contexto, nint construtor) where T : TemplatedControl =>
            new(x => x.OfType<T>())
            {
                Setters =
                {
                    new Setter(TemplatedControl.TemplateProperty, new ControlTemplate
                    {
                        TargetType = typeof(T),
                        Content = XamlIlRuntimeHelpers.DeferredTransformationFactoryV3<Control>(construtor, contexto),
                    }),
                },
            };

        /// <summary>
        /// The root is the Styles only when the provider offers an IRootObjectProvider whose root
        /// is a Styles; otherwise it is null.
        /// </summary>
        internal static XamlIlContext.Context<Styles> CreateContext(IServiceProvider servicos) =>
            new(servicos, servicos.GetService(typeof(IRootObjectProvider)) is IRootObjectProvider raiz ? raiz.RootObject as Styles : null);

        public static class XamlIlContext
        {
            /// <summary>Os serviços que as extensões de marcação pedem enquanto um modelo é construído.</summary>
            public class Context<TTarget> : IServiceProvider, IProvideValueTarget, IRootObjectProvider, IAvaloniaXamlIlParentStackProvider
            {
                private readonly IServiceProvider? servicos;
                /// <summary>
                /// Parent stack, innermost last.
                /// </summary>
                private readonly List<object> pais = new();

                public TTarget? RootObject;
                public object? IntermediateRoot;
                public object? ProvideTargetObject;
                public object? ProvideTargetProperty;
                public INameScope AvaloniaNameScope;

                /// <summary>
                /// Uses the outer provider's INameScope when it has one, so names registered during
                /// a build land in that scope; otherwise a fresh, empty scope.
                /// </summary>
                public Context(IServiceProvider? servicos, TTarget? raiz)
                {
                    this.servicos = servicos;
                    RootObject = raiz;
                    AvaloniaNameScope = servicos?.GetService(typeof(INameScope)) as INameScope ?? new NameScope();
                }

                public void PushParent(object pai) => pais.Add(pai);

                /// <summary>
                /// Throws ArgumentOutOfRangeException when nothing is pushed, so every pop needs an
                /// earlier push.
                /// </summary>
                public void PopParent() => pais.RemoveAt(pais.Count - 1);

                /// <summary>
                /// Answers the four services it implements itself. Anything else goes to the outer
                /// provider, or yields null when there is none.
                /// </summary>
                public object? GetService(Type tipo) =>
                    tipo == typeof(INameScope) ? AvaloniaNameScope
                    : tipo == typeof(IProvideValueTarget) || tipo == typeof(IRootObjectProvider) || tipo == typeof(IAvaloniaXamlIlParentStackProvider) ? this
                    : servicos?.GetService(tipo);

                /// <summary>
                /// Falls back from an explicit ProvideTargetObject to the innermost parent, then to
                /// the intermediate root. It can still be null when all three are unset.
                /// </summary>
                object IProvideValueTarget.TargetObject => ProvideTargetObject ?? pais.LastOrDefault() ?? IntermediateRoot!;

                object IProvideValueTarget.TargetProperty => ProvideTargetProperty!;

                object IRootObjectProvider.RootObject => RootObject!;

                object IRootObjectProvider.IntermediateRootObject => IntermediateRoot ?? RootObject!;

                /// <summary>
                /// Innermost parent first, then the outer provider's parents, so resource lookups
                /// walk outward. Enumerable.Reverse yields a reversed sequence and leaves the
                /// list's own order untouched.
                /// </summary>
                public IEnumerable<object> Parents =>
                    Enumerable.Reverse(pais).Concat(
                        (servicos?.GetService(typeof(IAvaloniaXamlIlParentStackProvider)) as IAvaloniaXamlIlParentStackProvider)?.Parents ?? []);
            }
        }

        /// <summary>Definem um valor dado por StaticResource.</summary>
        private static class XamlDynamicSetters
        {
            public static void SetVExpandedIcon(InfoStatusPanel alvo, BindingPriority prioridade, object valor) => alvo.SetValue(InfoStatusPanel.VExpandedIconProperty, valor, prioridade);

            public static void SetVIcon(InfoStatusPanel alvo, BindingPriority prioridade, object valor) => alvo.SetValue(InfoStatusPanel.VIconProperty, valor, prioridade);

            public static void SetPathData(Path alvo, BindingPriority prioridade, object valor) => alvo.SetValue(Path.DataProperty, valor, prioridade);

            public static void SetPathIconData(PathIcon alvo, BindingPriority prioridade, object valor) => alvo.SetValue(PathIcon.DataProperty, valor, prioridade);
        }

        /// <summary>Os passos dos caminhos das ligações dos modelos, a partir de ModeloControladorFertil.</summary>
        internal static class Caminhos
        {
            /// <summary>
            /// The name given is what the INotifyPropertyChanged accessor matches against
            /// PropertyChanged; nameof keeps it tied to the real property.
            /// </summary>
            public static readonly IPropertyInfo Fertilizantes = P<ModeloControladorFertil, FertilizantesFertil>(nameof(ModeloControladorFertil.Fertilizantes), m => m.Fertilizantes);
            public static readonly IPropertyInfo Doses = P<ModeloControladorFertil, DosesFertil>(nameof(ModeloControladorFertil.Doses), m => m.Doses);
            public static readonly IPropertyInfo Niveis = P<ModeloControladorFertil, NiveisFertil>(nameof(ModeloControladorFertil.Niveis), m => m.Niveis);
            public static readonly IPropertyInfo Tanques = P<ModeloControladorFertil, TanquesFertil>(nameof(ModeloControladorFertil.Tanques), m => m.Tanques);
            public static readonly IPropertyInfo Sensores = P<ModeloControladorFertil, IEnumerable<SensoresFertil>>(nameof(ModeloControladorFertil.Sensores), m => m.Sensores);
            public static readonly IPropertyInfo TempoAtual = P<ModeloControladorFertil, TemposFertil>(nameof(ModeloControladorFertil.TempoAtual), m => m.TempoAtual);
            public static readonly IPropertyInfo TempoDoDia = P<ModeloControladorFertil, TemposFertil>(nameof(ModeloControladorFertil.TempoDoDia), m => m.TempoDoDia);
            public static readonly IPropertyInfo TempoDispositivo = P<ModeloControladorFertil, TemposFertil>(nameof(ModeloControladorFertil.TempoDispositivo), m => m.TempoDispositivo);
            public static readonly IPropertyInfo TempoTrabalho = P<ModeloControladorFertil, TemposFertil>(nameof(ModeloControladorFertil.TempoTrabalho), m => m.TempoTrabalho);

            /// <summary>
            /// Each array is indexed 0, 1, 2 for the first, second and third product; only those
            /// three indexes exist.
            /// </summary>
            public static readonly IPropertyInfo[] Nome =
            [
                P<FertilizantesFertil, string>(nameof(FertilizantesFertil.NomePrimeiro), f => f.NomePrimeiro),
                P<FertilizantesFertil, string>(nameof(FertilizantesFertil.NomeSegundo), f => f.NomeSegundo),
                P<FertilizantesFertil, string>(nameof(FertilizantesFertil.NomeTerceiro), f => f.NomeTerceiro),
            ];
            public static readonly IPropertyInfo[] Total =
            [
                P<FertilizantesFertil, float>(nameof(FertilizantesFertil.TotalPrimeiro), f => f.TotalPrimeiro),
                P<FertilizantesFertil, float>(nameof(FertilizantesFertil.TotalSegundo), f => f.TotalSegundo),
                P<FertilizantesFertil, float>(nameof(FertilizantesFertil.TotalTerceiro), f => f.TotalTerceiro),
            ];
            public static readonly IPropertyInfo[] Cor =
            [
                P<DosesFertil, float>(nameof(DosesFertil.CorPrimeiro), d => d.CorPrimeiro),
                P<DosesFertil, float>(nameof(DosesFertil.CorSegundo), d => d.CorSegundo),
                P<DosesFertil, float>(nameof(DosesFertil.CorTerceiro), d => d.CorTerceiro),
            ];
            public static readonly IPropertyInfo[] Dose =
            [
                P<DosesFertil, float>(nameof(DosesFertil.DosePrimeiro), d => d.DosePrimeiro),
                P<DosesFertil, float>(nameof(DosesFertil.DoseSegundo), d => d.DoseSegundo),
                P<DosesFertil, float>(nameof(DosesFertil.DoseTerceiro), d => d.DoseTerceiro),
            ];
            public static readonly IPropertyInfo[] Unidade =
            [
                P<DosesFertil, float>(nameof(DosesFertil.UnidadePrimeiro), d => d.UnidadePrimeiro),
                P<DosesFertil, float>(nameof(DosesFertil.UnidadeSegundo), d => d.UnidadeSegundo),
                P<DosesFertil, float>(nameof(DosesFertil.UnidadeTerceiro), d => d.UnidadeTerceiro),
            ];
            public static readonly IPropertyInfo[] Nivel =
            [
                P<NiveisFertil, float>(nameof(NiveisFertil.NivelPrimeiro), n => n.NivelPrimeiro),
                P<NiveisFertil, float>(nameof(NiveisFertil.NivelSegundo), n => n.NivelSegundo),
                P<NiveisFertil, float>(nameof(NiveisFertil.NivelTerceiro), n => n.NivelTerceiro),
            ];
            public static readonly IPropertyInfo[] NivelTanque =
            [
                P<TanquesFertil, float>(nameof(TanquesFertil.NivelTanqueProduto1), t => t.NivelTanqueProduto1),
                P<TanquesFertil, float>(nameof(TanquesFertil.NivelTanqueProduto2), t => t.NivelTanqueProduto2),
                P<TanquesFertil, float>(nameof(TanquesFertil.NivelTanqueProduto3), t => t.NivelTanqueProduto3),
            ];
            public static readonly IPropertyInfo TempoTrabalhando = P<TemposFertil, float>(nameof(TemposFertil.TempoTrabalhando), t => t.TempoTrabalhando);
            public static readonly IPropertyInfo TempoParado = P<TemposFertil, float>(nameof(TemposFertil.TempoParado), t => t.TempoParado);
            public static readonly IPropertyInfo TempoManobra = P<TemposFertil, float>(nameof(TemposFertil.TempoManobra), t => t.TempoManobra);
            public static readonly IPropertyInfo Rpm = P<SensoresFertil, float>(nameof(SensoresFertil.Rpm), s => s.Rpm);

            /// <summary>Alvos (não ligados) de um StaticResource ou de uma ligação: o Converter de uma ligação, uma das Bindings de uma MultiBinding.</summary>
            public static readonly IPropertyInfo Converter = new ClrPropertyInfo("Converter", null, null, typeof(Avalonia.Data.Converters.IValueConverter));
            public static readonly IPropertyInfo Bindings = new ClrPropertyInfo("Bindings", null, null, typeof(BindingBase));

            /// <summary>
            /// Read-only steps. The getter casts the source to TDono, so an object of another type
            /// at that point of the path throws InvalidCastException. The setter is null.
            /// </summary>
            private static IPropertyInfo P<TDono, TValor>(string nome, Func<TDono, TValor> ler) =>
                new ClrPropertyInfo(nome, dono => ler((TDono)dono), null, typeof(TValor));
        }

        /// <summary>O painel da faixa de sensores: até três, lado a lado.</summary>
        internal static object PainelSensores(IServiceProvider servicos) =>
            new StackPanel { Orientation = Orientation.Horizontal, Spacing = 4 };

        /// <summary>Um sensor da faixa: o seu RPM.</summary>
        internal static object ItemSensor(IServiceProvider servicos)
        {
            var texto = new TextBlock
            {
                FontSize = 28,
                FontWeight = FontWeight.Bold,
                Foreground = new ImmutableSolidColorBrush(0xFFFFFFFFu),
                HorizontalAlignment = HorizontalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Center,
            };
            // No TemplatedParent step, so the path starts at the item's data context and reads its
            // Rpm. F0 rounds to whole numbers: 1234.6 shows as 1235.
            texto.Bind(TextBlock.TextProperty, new CompiledBinding(new CompiledBindingPathBuilder()
                .Property(Caminhos.Rpm, PropertyInfoAccessorFactory.CreateInpcPropertyAccessor).Build()) { StringFormat = "{0:F0}" });
            // Three items of 98 with the panel's spacing of 4 take 3 × 98 + 2 × 4 = 302.
            return new Border
            {
                Width = 98,
                Background = new ImmutableSolidColorBrush(0xFF040404u),
                BorderBrush = new ImmutableSolidColorBrush(0xFF5DE4FFu),
                BorderThickness = new Thickness(1),
                CornerRadius = new CornerRadius(8),
                Child = texto,
            };
        }

        /// <summary>Os passos dos caminhos das ligações dos modelos, pelo nome com que os modelos os pedem.</summary>
        private static class XamlIlHelpers
        {
            /// <summary>
            /// Fixed mapping from the names the templates ask for to the steps in Caminhos. Indexed
            /// entries must stay within 0 to 2.
            /// </summary>
            public static IPropertyInfo FertilizantesProperty() => Caminhos.Fertilizantes;
            public static IPropertyInfo DosesProperty() => Caminhos.Doses;
            public static IPropertyInfo NiveisProperty() => Caminhos.Niveis;
            public static IPropertyInfo SensoresProperty() => Caminhos.Sensores;
            public static IPropertyInfo NomePrimeiroProperty() => Caminhos.Nome[0];
            public static IPropertyInfo NomeSegundoProperty() => Caminhos.Nome[1];
            public static IPropertyInfo NomeTerceiroProperty() => Caminhos.Nome[2];
            public static IPropertyInfo CorPrimeiroProperty() => Caminhos.Cor[0];
            public static IPropertyInfo CorSegundoProperty() => Caminhos.Cor[1];
            public static IPropertyInfo CorTerceiroProperty() => Caminhos.Cor[2];
            public static IPropertyInfo DosePrimeiroProperty() => Caminhos.Dose[0];
            public static IPropertyInfo DoseSegundoProperty() => Caminhos.Dose[1];
            public static IPropertyInfo DoseTerceiroProperty() => Caminhos.Dose[2];
            public static IPropertyInfo UnidadePrimeiroProperty() => Caminhos.Unidade[0];
            public static IPropertyInfo UnidadeSegundoProperty() => Caminhos.Unidade[1];
            public static IPropertyInfo UnidadeTerceiroProperty() => Caminhos.Unidade[2];
            public static IPropertyInfo NivelPrimeiroProperty() => Caminhos.Nivel[0];
            public static IPropertyInfo NivelSegundoProperty() => Caminhos.Nivel[1];
            public static IPropertyInfo NivelTerceiroProperty() => Caminhos.Nivel[2];
            public static IPropertyInfo TotalPrimeiroProperty() => Caminhos.Total[0];
            public static IPropertyInfo TotalSegundoProperty() => Caminhos.Total[1];
            public static IPropertyInfo TotalTerceiroProperty() => Caminhos.Total[2];
            public static IPropertyInfo TempoAtualProperty() => Caminhos.TempoAtual;
            public static IPropertyInfo TempoDoDiaProperty() => Caminhos.TempoDoDia;
            public static IPropertyInfo TempoDispositivoProperty() => Caminhos.TempoDispositivo;
            public static IPropertyInfo TempoTrabalhoProperty() => Caminhos.TempoTrabalho;
            public static IPropertyInfo TempoTrabalhandoProperty() => Caminhos.TempoTrabalhando;
            public static IPropertyInfo TempoParadoProperty() => Caminhos.TempoParado;
            public static IPropertyInfo TempoManobraProperty() => Caminhos.TempoManobra;
            public static IPropertyInfo ConverterProperty() => Caminhos.Converter;
            public static IPropertyInfo BindingsProperty() => Caminhos.Bindings;
        }

        private partial class XamlClosure_16
        {
            /// <summary>
            /// Each strip is one panel builder and one item builder. XamlClosure_16 has one pair,
            /// XamlClosure_17 two and XamlClosure_18 three, all building the same panel and item.
            /// </summary>
            public static object Build_3(IServiceProvider servicos) => PainelSensores(servicos);
            public static object Build_4(IServiceProvider servicos) => ItemSensor(servicos);
        }

        private partial class XamlClosure_17
        {
            public static object Build_3(IServiceProvider servicos) => PainelSensores(servicos);
            public static object Build_4(IServiceProvider servicos) => ItemSensor(servicos);
            public static object Build_5(IServiceProvider servicos) => PainelSensores(servicos);
            public static object Build_6(IServiceProvider servicos) => ItemSensor(servicos);
        }

        private partial class XamlClosure_18
        {
            public static object Build_3(IServiceProvider servicos) => PainelSensores(servicos);
            public static object Build_4(IServiceProvider servicos) => ItemSensor(servicos);
            public static object Build_5(IServiceProvider servicos) => PainelSensores(servicos);
            public static object Build_6(IServiceProvider servicos) => ItemSensor(servicos);
            public static object Build_7(IServiceProvider servicos) => PainelSensores(servicos);
            public static object Build_8(IServiceProvider servicos) => ItemSensor(servicos);
        }

        private partial class XamlClosure_19
        {
            /// <summary>O modelo do InfoMetaFertil3P pede os passos pelos nomes das doses e tanques que mostra.</summary>
            private static class XamlIlHelpers
            {
                /// <summary>
                /// A nested class of the same name hides the outer XamlIlHelpers inside
                /// XamlClosure_19, so names used there resolve here first.
                /// </summary>
                public static IPropertyInfo DosesPropertyInfo() => Caminhos.Doses;
                public static IPropertyInfo TanquesPropertyInfo() => Caminhos.Tanques;
                public static IPropertyInfo DoseTeoricaProduto1PropertyInfo() => Caminhos.Unidade[0];
                public static IPropertyInfo DoseTeoricaProduto2PropertyInfo() => Caminhos.Unidade[1];
                public static IPropertyInfo DoseTeoricaProduto3PropertyInfo() => Caminhos.Unidade[2];
                public static IPropertyInfo CorDoseRealProduto1PropertyInfo() => Caminhos.Cor[0];
                public static IPropertyInfo CorDoseRealProduto2PropertyInfo() => Caminhos.Cor[1];
                public static IPropertyInfo CorDoseRealProduto3PropertyInfo() => Caminhos.Cor[2];
                public static IPropertyInfo DoseRealProduto1PropertyInfo() => Caminhos.Dose[0];
                public static IPropertyInfo DoseRealProduto2PropertyInfo() => Caminhos.Dose[1];
                public static IPropertyInfo DoseRealProduto3PropertyInfo() => Caminhos.Dose[2];
                public static IPropertyInfo NivelTanqueProduto1PropertyInfo() => Caminhos.NivelTanque[0];
                public static IPropertyInfo NivelTanqueProduto2PropertyInfo() => Caminhos.NivelTanque[1];
                public static IPropertyInfo NivelTanqueProduto3PropertyInfo() => Caminhos.NivelTanque[2];
                public static IPropertyInfo CompiledBindingConverterPropertyInfo() => Caminhos.Converter;
            }
        }
    }
}
