using Avalonia;
using Avalonia.Headless;

[assembly: AvaloniaTestApplication(typeof(Testes.AppTeste))]
// Os motores do controlador simulado são compartilhados: um teste por vez.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Testes;

public static class AppTeste
{
    /// <summary>
    /// Avalonia.Headless calls this builder for every [AvaloniaFact], so the example App runs with
    /// no real window system.
    /// </summary>
    public static AppBuilder BuildAvaloniaApp() => AppBuilder.Configure<Exemplo.App>().UseHeadless(new AvaloniaHeadlessPlatformOptions());
}
