// Stand-in do contêiner de dependências do terminal: os serviços que o terminal registra, por tipo.
using System;
using System.Collections.Generic;
using Bib.Comunicacao.ProtocoloFertil.MensagemEventoChanged;
using Solribex.Apresentacao.Avalonia.Telas;

namespace Solribex.Infraestrutura.Dependency.ContainerIOC;

public class ContainerIOCCliente
{
    public static ContainerIOCCliente ContainerService { get; } = new();

    private readonly Dictionary<Type, object> _servicos = new()
    {
        [typeof(SerializacaoEthernet)] = new SerializacaoEthernet(),
        [typeof(IFabricaTelasControlador)] = new FabricaTelasControlador(),
        [typeof(TelaPai)] = new TelaPai(),
        [typeof(TelaInicializacao)] = new TelaInicializacao(),
        [typeof(CentralAssociado)] = new CentralAssociado(),
    };

    public void Registrar<T>(T servico) where T : notnull => _servicos[typeof(T)] = servico;

    public T? GetService<T>() => _servicos.TryGetValue(typeof(T), out var servico) ? (T)servico : default;
}
