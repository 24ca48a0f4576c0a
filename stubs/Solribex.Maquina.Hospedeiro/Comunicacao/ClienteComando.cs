// Stand-in da comunicação do terminal com o controlador embarcado: a conexão, o módulo (motor) e o cliente que envia
// um comando e devolve os bytes da resposta. Sem rede: os bytes vão ao controlador simulado desta máquina.
using System;
using Solribex.Maquina.Embarcado;

namespace Solribex.Maquina.Embarcado.Componentes.Comandos.ComandosMotor;

/// <summary>Os dados de uma conexão com o controlador (aqui, esta máquina).</summary>
public class ModeloConexaoAmigavelBase
{
    public string Endereco { get; init; } = Environment.MachineName;
}

/// <summary>A conexão amigável com o controlador.</summary>
public class ConexaoAmigavel
{
    public ModeloConexaoAmigavelBase ModeloConexaoAmigavelBase { get; init; } = new();
}

/// <summary>Um módulo do controlador: o motor de id <see cref="Id"/>.</summary>
public record ModuloControlador(int Id);

public class ClienteComando
{
    /// <summary>Envia o quadro ao controlador e devolve a resposta (vazia se ele não responde).</summary>
    public byte[] ComandoBytesRetorno(ModeloConexaoAmigavelBase modelo, ConexaoAmigavel conexao, byte[] bytes) =>
        ControladorEmbarcadoSimuladoProtocolo.Responder(bytes);
}
