// Stand-in do programa hospedeiro: a notificação do controlador mostrada nas telas (cor do fundo, cor do texto, texto).
namespace Solribex.Maquina.Embarcado.Componentes.Mensagens;

public static class ControladorNomeNotificacao
{
    private static (string Cor, string CorTexto, string Texto) _notificacao = ("#00000000", "#FFFFFFFF", "");

    /// <summary>O controlador (o hospedeiro) publica uma notificação; texto vazio = nenhuma.</summary>
    public static void Notificar(string cor, string corTexto, string texto) => _notificacao = (cor, corTexto, texto);

    public static (string, string, string) ObtenhaNotificacao() => _notificacao;
}
