/*
 * Shows a calibration test screen for the fertilizer controller and keeps a notification banner,
 * exposed as three styled properties for its markup, in step with the controller's current
 * notification. The constructor builds the named controls, adds vector icons and a gradient
 * separator to the control's resources, loads the first notification and then attaches content
 * templates to the dialogs and the sample list. While the view is initialized it listens to the
 * controller screen's selection event. Each time the calibration config screen is selected, it
 * re-reads the notification on the UI thread and pushes only the values that changed.
 */
using System;
using System.Runtime.CompilerServices;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Templates;
using Avalonia.Input;
using Avalonia.Media;
using Avalonia.Threading;
using Solribex.Apresentacao.Avalonia;
using Solribex.Apresentacao.Avalonia.Preview;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao.Cadastro;
using Solribex.Maquina.Cadastro.ModeloAplicacao.Master.Entidades;
using Solribex.Maquina.Embarcado.Componentes.Mensagens;

namespace Solribex.Maquina.Controladores.ControladorFertil.Apresentacao
{
    public partial class ApresentacaoTesteCalibracao : UserControl<ModeloApresentacaoTesteCalibracao, ModeloControladorFertil, Void>
    {
        /// <summary>
        /// Starts with the error colour constant, so the banner shows error colours until the first
        /// notification is read.
        /// </summary>
        public static readonly StyledProperty<string> NotificacaoCorProperty = AvaloniaProperty.Register<ApresentacaoTesteCalibracao, string>(
            nameof(NotificacaoCor), CORNOTIFICACAOERRO);

        /// <summary>
        /// Defaults to the error text colour, matching the backing field below so an unchanged
        /// first read causes no extra property write.
        /// </summary>
        public static readonly StyledProperty<string> NotificacaoCorTextoProperty = AvaloniaProperty.Register<ApresentacaoTesteCalibracao, string>(
            nameof(NotificacaoCorTexto), CORNOTIFICACAOERROTEXTO);

        public static readonly StyledProperty<string> NotificacaoTextoProperty = AvaloniaProperty.Register<ApresentacaoTesteCalibracao, string>(
            nameof(NotificacaoTexto), "");

        /// <summary>
        /// Resource key of the brush whose colour becomes the bright centre of the separator line.
        /// </summary>
        private const string RECURSOCORCIANO = "VCorCiano";

        internal const string GEOMETRIAALERTA = "M73.1562 55.6406C75.4062 59.5781 72.5938 64.5 67.9531 64.5H7.90625C3.26562 64.5 0.453125 59.5781 2.70312 55.6406L32.7969 4.45312C35.0469 0.515625 40.8125 0.515625 43.2031 4.45312L73.1562 55.6406ZM34.625 20.625V38.625C34.625 40.5938 36.3125 42 38 42C39.8281 42 41.375 40.5938 41.375 38.625V20.625C41.375 18.7969 39.8281 17.25 38 17.25C36.0312 17.25 34.625 18.7969 34.625 20.625ZM38 55.5C40.3906 55.5 42.3594 53.5312 42.3594 51.1406C42.3594 48.75 40.3906 46.7812 38 46.7812C35.4688 46.7812 33.5 48.75 33.5 51.1406C33.5 53.5312 35.4688 55.5 38 55.5Z";

        private const string GEOMETRIAVELOCIMETRO = "M50.625 0.875C78.5742 0.875 101.25 23.5508 101.25 51.5C101.25 60.8164 98.6133 69.6055 94.3945 76.9883C93.3398 78.7461 91.4062 79.8008 89.4727 79.8008H11.6016C9.66797 79.8008 7.73438 78.7461 6.85547 76.9883C2.46094 69.6055 0 60.8164 0 51.5C0 23.5508 22.6758 0.875 50.625 0.875ZM50.625 12.125C47.4609 12.125 45 14.7617 45 17.75C45 20.9141 47.4609 23.375 50.625 23.375C53.6133 23.375 56.25 20.9141 56.25 17.75C56.25 14.7617 53.6133 12.125 50.625 12.125ZM16.875 62.75C19.8633 62.75 22.5 60.2891 22.5 57.125C22.5 54.1367 19.8633 51.5 16.875 51.5C13.7109 51.5 11.25 54.1367 11.25 57.125C11.25 60.2891 13.7109 62.75 16.875 62.75ZM25.3125 34.625C28.3008 34.625 30.9375 32.1641 30.9375 29C30.9375 26.0117 28.3008 23.375 25.3125 23.375C22.1484 23.375 19.6875 26.0117 19.6875 29C19.6875 32.1641 22.1484 34.625 25.3125 34.625ZM60.293 68.375C61.1719 66.793 61.875 64.8594 61.875 62.75C61.875 60.6406 61.1719 58.707 60.1172 57.125L79.2773 31.6367C80.6836 29.7031 80.1562 27.0664 78.3984 25.6602C76.4648 24.2539 73.8281 24.6055 72.4219 26.5391L53.4375 52.0273C52.5586 51.6758 51.5039 51.5 50.625 51.5C44.2969 51.5 39.375 56.5977 39.375 62.75C39.375 64.8594 39.9023 66.793 40.7812 68.375H60.293ZM84.375 62.75C87.3633 62.75 90 60.2891 90 57.125C90 54.1367 87.3633 51.5 84.375 51.5C81.2109 51.5 78.75 54.1367 78.75 57.125C78.75 60.2891 81.2109 62.75 84.375 62.75Z";

        private const string GEOMETRIABALANCA = "M97.8828 45.3711C113.352 75.957 112.824 74.5508 112.824 77.3633C112.824 85.0977 102.805 91.25 90.5 91.25C78.0195 91.25 67.8242 85.0977 67.8242 77.1875C67.8242 74.375 67.6484 75.7812 82.9414 45.3711C85.9297 39.2188 94.8945 39.2188 97.8828 45.3711ZM77.668 74.375H103.156L90.5 49.2383L77.668 74.375ZM90.5 35C89.7969 35 89.2695 35 88.3906 34.8242L64.4844 26.9141C63.6055 27.4414 62.9023 27.9688 62.0234 28.3203V88.6133C62.0234 90.0195 60.793 91.25 59.3867 91.25H20.1875C18.6055 91.25 17.375 90.0195 17.375 88.4375C17.375 83.8672 21.0664 80 25.8125 80H50.9492V28.3203C47.4336 26.7383 44.6211 23.5742 43.3906 19.707L21.0664 12.3242C18.2539 11.2695 16.6719 8.10547 17.5508 5.11719C18.6055 2.30469 21.7695 0.722656 24.9336 1.77734L44.9727 8.45703C47.4336 4.23828 51.8281 1.42578 56.9258 1.42578C64.6602 1.42578 70.8125 7.75391 70.8125 15.4883C70.8125 16.0156 70.8125 16.543 70.8125 17.0703L92.2578 24.1016C95.0703 25.1562 96.6523 28.3203 95.7734 31.3086C94.8945 33.5938 92.7852 35 90.5 35ZM45.5 54.6875C45.5 62.5977 34.9531 68.75 22.8242 68.75C10.5195 68.75 0.5 62.5977 0.5 54.6875C0.5 51.875 0.148438 53.2812 15.4414 22.8711C18.4297 16.7188 27.3945 16.7188 30.3828 22.8711C45.6758 53.457 45.5 52.0508 45.5 54.6875ZM23 26.5625L10.168 51.875H35.6562L23 26.5625Z";

        /// <summary>
        /// Holds the last colour pushed to the styled property, starting equal to its default, so
        /// AtualizeNotificacao can skip writes when nothing changed.
        /// </summary>
        private string _notificacaoCor = CORNOTIFICACAOERRO;
        private string _notificacaoCorTexto = CORNOTIFICACAOERROTEXTO;
        private string _notificacaoTexto = "";

        /// <summary>
        /// The order matters: named controls and Resources must exist before icons are added, and
        /// the popups and list must exist before templates are assigned.
        /// </summary>
        public ApresentacaoTesteCalibracao()
        {
            InitializeComponent();
            // Resources are added before the templates are set up, so content built from those
            // templates can look up the icon and separator keys.
            AdicioneRecursos();
            AtualizeNotificacao();
            DefinaTemplates();
        }

        public string NotificacaoCor
        {
            get => GetValue(NotificacaoCorProperty);
            set => SetValue(NotificacaoCorProperty, value);
        }

        public string NotificacaoCorTexto
        {
            get => GetValue(NotificacaoCorTextoProperty);
            set => SetValue(NotificacaoCorTextoProperty, value);
        }

        public string NotificacaoTexto
        {
            get => GetValue(NotificacaoTextoProperty);
            set => SetValue(NotificacaoTextoProperty, value);
        }

        /// <summary>
        /// Subscribing here and removing the handler in UponUninitialize keeps the handler from
        /// running after the view has been torn down.
        /// </summary>
        protected sealed override void UponInitialize(Action callback)
        {
            TelaControladorFertil.Selecionado += OnSelecionado;
            base.UponInitialize(() =>
            {
                callback();
            });
        }

        protected sealed override void UponUninitialize(Action callback)
        {
            TelaControladorFertil.Selecionado -= OnSelecionado;
            base.UponUninitialize(() =>
            {
                callback();
            });
        }

        /// <summary>
        /// Reads the selected screen only when the event source holds a selection, and refreshes
        /// only for the calibration config screen.
        /// </summary>
        private void OnSelecionado(object sender, EventArgs eventArgs)
        {
            if(TelaControladorFertil.Selecionado != null)
            {
                if (TelaControladorFertil.Selecionado.Tela == EnumTelaFertil.Tela_Config_Calibracao)
                    Dispatcher.UIThread.InvokeAsync(AtualizeNotificacao);
            }
        }

        /// <summary>
        /// Starts the submit flow from the base view when the timer element is tapped.
        /// </summary>
        private void OnTapTimer(object sender, TappedEventArgs eventArgs)
        {
            Submit();
        }

        /// <summary>
        /// Parses each path string once into a StreamGeometry and stores it under a fixed resource
        /// key for the markup to reuse. The separator is stored as a ready-built Border.
        /// </summary>
        private void AdicioneRecursos()
        {
            Resources["IconeAlerta"] = StreamGeometry.Parse(GEOMETRIAALERTA);
            Resources["IconeVelocimetro"] = StreamGeometry.Parse(GEOMETRIAVELOCIMETRO);
            Resources["IconeBalanca"] = StreamGeometry.Parse(GEOMETRIABALANCA);
            Resources["LinhaSeparadora"] = CrieLinhaSeparadora();
        }

        private Border CrieLinhaSeparadora()
        {
            // Only the centre stop is bound, so the line follows the cyan resource when it
            // changes. The converter yields null when the resource is not a solid colour brush.
            var paradaCentral = new GradientStop { Offset = 0.5 };
            paradaCentral.Bind(GradientStop.ColorProperty, this.GetResourceObservable(RECURSOCORCIANO, cor => (cor as ISolidColorBrush)?.Color));

            // Start and end points at relative x 0 and 1 with y 0 make the gradient run
            // horizontally across the full width.
            var gradiente = new LinearGradientBrush
            {
                StartPoint = new RelativePoint(0d, 0d, RelativeUnit.Relative),
                EndPoint = new RelativePoint(1d, 0d, RelativeUnit.Relative)
            };
            // Both end stops are fully transparent white, so the line fades in from the left,
            // peaks at the centre colour at offset 0.5 and fades out to the right.
            gradiente.GradientStops.Add(new GradientStop { Color = Color.FromUInt32(0x00FFFFFFu), Offset = 0d });
            gradiente.GradientStops.Add(paradaCentral);
            gradiente.GradientStops.Add(new GradientStop { Color = Color.FromUInt32(0x00FFFFFFu), Offset = 1d });

            // A 10-unit tall border drawing only a 5-unit bottom edge gives a thin line with space
            // above it.
            return new Border
            {
                BorderThickness = new Thickness(0d, 0d, 0d, 5d),
                Height = 10d,
                BorderBrush = gradiente
            };
        }

        /// <summary>
        /// Fetches colour, text colour and text together, then compares each one with its cached
        /// field. For example, if only the text changes, only NotificacaoTextoProperty is written
        /// and bindings on the two colours are not notified.
        /// </summary>
        private void AtualizeNotificacao()
        {
            (string notificacaoCor, string notificacaoCorTexto, string notificacaoTexto) = ControladorNomeNotificacao.ObtenhaNotificacao();

            if (_notificacaoCor != notificacaoCor)
            {
                _notificacaoCor = notificacaoCor;
                SetValue(NotificacaoCorProperty, notificacaoCor);
            }

            if (_notificacaoCorTexto != notificacaoCorTexto)
            {
                _notificacaoCorTexto = notificacaoCorTexto;
                SetValue(NotificacaoCorTextoProperty, notificacaoCorTexto);
            }

            if (_notificacaoTexto != notificacaoTexto)
            {
                _notificacaoTexto = notificacaoTexto;
                SetValue(NotificacaoTextoProperty, notificacaoTexto);
            }
        }

        private void DefinaTemplates()
        {
            // A single context tied to this control is shared by the templates that build markup
            // content, so their lookups resolve against this view.
            var contexto = new XamlClosure_13.XamlIlContext(this);
            // FuncDataTemplate creates new content each time the dialog asks for it, so every
            // opening gets fresh controls.
            PerigoPopUp.DialogContentTemplate = new FuncDataTemplate<object>((_, _) => (Control)XamlClosure_13.Build_6(contexto));
            IniciarTestePopup.DialogContentTemplate = new FuncDataTemplate<object>((_, _) => CriarConteudoIniciarTeste());
            NovoTeste.DialogContentTemplate = new FuncDataTemplate<object>((_, _) => CriarConteudoPopupNovoTeste());
            // The generic type makes this template match only items that are AmostraCalibracao
            // instances.
            ListaAmostras.ItemTemplate = new FuncDataTemplate<AmostraCalibracao>((_, _) => (Control)XamlClosure_13.Build_13(contexto));
        }
    }
}
