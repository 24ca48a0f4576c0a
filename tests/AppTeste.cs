using Avalonia;
using Avalonia.Headless;

[assembly: AvaloniaTestApplication(typeof(Testes.AppTeste))]

namespace Testes;

public static class AppTeste
{
    public static AppBuilder BuildAvaloniaApp() => AppBuilder.Configure<Exemplo.App>().UseHeadless(new AvaloniaHeadlessPlatformOptions());
}
