// O exemplo faz a parte do programa hospedeiro (o terminal da máquina): cria um controlador de exemplo
// e abre numa janela 1280x800 a tela cujo nome vem na linha de comando; o Voltar da tela fecha a janela.
using System;
using System.Linq;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Data;
using Avalonia.Media;
using Avalonia.Styling;
using Avalonia.Themes.Fluent;
using Solribex.Apresentacao.Avalonia.Preview;
using Solribex.Infraestrutura.Dependency.ContainerIOC;
using Solribex.Maquina.Apresentacao;
using Solribex.Maquina.Cadastro.ServicoAplicacao.DominioControlador.ModuloFertil.TiposControlador;
using Solribex.Maquina.Controladores.ControladorFertil.Apresentacao;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao.Cadastro;
using Solribex.Maquina.Embarcado;

namespace Exemplo;

public static class Program
{
    [STAThread]
    public static void Main(string[] args) => BuildAvaloniaApp().StartWithClassicDesktopLifetime(args);

    public static AppBuilder BuildAvaloniaApp() => AppBuilder.Configure<App>().UsePlatformDetect().WithInterFont();
}

public class App : Application
{
    public override void Initialize()
    {
        Styles.Add(new FluentTheme());
        Styles.Add(new LayoutStylesFertil());
        RequestedThemeVariant = ThemeVariant.Dark;
    }

    public override void OnFrameworkInitializationCompleted()
    {
        if (ApplicationLifetime is IClassicDesktopStyleApplicationLifetime desktop)
        {
            var nome = desktop.Args is [var primeiro, ..] ? primeiro : nameof(ApresentacaoConfiguracaoControlador);
            var janela = new Window { Title = nome, Width = 1280, Height = 800, Background = Brushes.Black };
            janela.Content = Hospedeiro.AbrirTela(nome, Hospedeiro.CriarControlador(desktop.Args is [_, var produtos, ..] ? int.Parse(produtos) : 3));
            Navegacao.Navegou += destino => { if (destino == nameof(Navegacao.Voltar)) janela.Close(); };
            desktop.MainWindow = janela;
        }
        base.OnFrameworkInitializationCompleted();
    }
}

public static class Hospedeiro
{
    public static readonly IdentidadeTipoControladorFertil Identidade = new("Controlador Fertil");

    /// <summary>O controlador de exemplo (até três produtos, três seções cada), registrado no terminal.</summary>
    public static ModeloControladorFertil CriarControlador(int quantidadeProdutos = 3)
    {
        var controlador = new ModeloControladorFertil(Identidade)
        {
            TipoDeControle = "Hidráulico", QuantidadeDeSecoes = 3, LarguraTrabalho = 12.5f, VelocidadeTeorica = 10,
        };
        (string Nome, float Capacidade, float Nivel, float Alarme, float Calibracao, float Dose, float DoseReal, uint Giros, uint Rpm, float KgPorVolta)[] produtos =
        [
            ("Ureia", 3000, 1800, 500, 0.48f, 150, 152, 20, 60, 0.5f),
            ("MAP", 2500, 400, 600, 0.52f, 200, 215, 20, 60, 0.55f),
            ("KCl", 2000, 1200, 400, 0, 100, 80, 15, 50, 0.45f),
        ];
        foreach (var (p, indice) in produtos.Take(quantidadeProdutos).Select((p, i) => (p, i)))
        {
            var produto = new ProdutoFertil
            {
                Nome = p.Nome, CapacidadeTanque = p.Capacidade, NivelTanque = p.Nivel, AlarmeBaixoNivel = p.Alarme,
                Calibracao = p.Calibracao, DoseTeorica = p.Dose, DoseReal = p.DoseReal, GirosNoTesteDoMotor = p.Giros, RpmNoTesteDoMotor = p.Rpm,
            };
            for (var numero = 1; numero <= controlador.QuantidadeDeSecoes; numero++)
            {
                var secao = new SecaoFertil { Numero = numero, IdMotor = (indice + 1) * 10 + numero };
                var motor = ControladorEmbarcadoSimulado.Motor(secao.IdMotor);
                motor.KgPorVolta = p.KgPorVolta;
                motor.SemComunicacao = indice == 2 && numero == 3;
                motor.Desligar();
                produto.Secoes.Add(secao);
            }
            controlador.Produtos.Add(produto);
        }
        // A calibração atual da Ureia tem uma coleta dentro de ±5 % dela e outra fora.
        controlador.Produtos[0].AmostrasCalibracao.Add(new AmostraCalibracao(1, 9.7f, 20));
        controlador.Produtos[0].AmostrasCalibracao.Add(new AmostraCalibracao(2, 11f, 20));
        // Os tempos de cada período do InfoTempoFertil, em segundos: trabalhando, parado e em manobra.
        (TemposFertil Periodo, float Trabalhando, float Parado, float Manobra)[] tempos =
        [
            (controlador.TempoAtual, 3725, 610, 95),
            (controlador.TempoDoDia, 20130, 2745, 1210),
            (controlador.TempoDispositivo, 1234567, 98765, 43210),
            (controlador.TempoTrabalho, 45296, 5400, 2581),
        ];
        foreach (var (periodo, trabalhando, parado, manobra) in tempos)
            (periodo.TempoTrabalhando, periodo.TempoParado, periodo.TempoManobra) = (trabalhando, parado, manobra);
        controlador.Salvar();
        return controlador;
    }

    /// <summary>Cria a tela pelo nome da classe e o seu modelo de apresentação a partir da entrada que ela pede.</summary>
    public static Control AbrirTela(string nome, ModeloControladorFertil controlador)
    {
        var tipo = typeof(ApresentacaoConfiguracaoControlador).Assembly.GetTypes().Single(t => t.Name == nome);
        // A entrada fica no contêiner do terminal: uma tela que cria o seu modelo no construtor o cria com ela.
        ContainerIOCCliente.ContainerService.Registrar(controlador.Identidade);
        var tela = (Control)Activator.CreateInstance(tipo)!;
        var baseTela = tipo.BaseType;
        while (baseTela is not null && !(baseTela.IsGenericType && baseTela.GetGenericTypeDefinition() == typeof(UserControl<,>)))
            baseTela = baseTela.BaseType;
        if (baseTela is null)
        {
            // Uma tela sem modelo tipado recebe o seu modelo de apresentação (Modelo<Tela>), se houver, ou o controlador.
            var modelo = typeof(ModeloControladorFertil).Assembly.GetTypes().SingleOrDefault(t => t.Name == "Modelo" + nome);
            tela.DataContext = modelo is null ? controlador : Activator.CreateInstance(modelo, controlador);
            if (tipo.GetField("ModeloControladorProperty")?.GetValue(null) is AvaloniaProperty propriedade)
                tela.Bind(propriedade, new Binding());
            return tela;
        }
        var (tipoModelo, tipoEntrada) = (baseTela.GenericTypeArguments[0], baseTela.GenericTypeArguments[1]);
        object entrada = tipoEntrada.IsInstanceOfType(controlador.Identidade) ? controlador.Identidade
            : tipoEntrada.IsInstanceOfType(controlador) ? controlador
            : Activator.CreateInstance(tipoEntrada, controlador)!;
        tela.DataContext ??= Activator.CreateInstance(tipoModelo, entrada);
        return tela;
    }
}
