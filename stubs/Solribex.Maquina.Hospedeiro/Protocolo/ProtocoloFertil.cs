// Stand-in da biblioteca do protocolo do controlador fertil (Bib.Comunicacao.ProtocoloFertil e as mensagens do embarcado):
// as mensagens do motor F013/F014/F015, o quadro em bytes com CRC, o JSON dos campos e a resposta de um comando.
// Quadro: 0xAA, código (2 bytes), TipoCrc, tamanho do corpo, corpo (Motorid 2 bytes [, PWM_Minimo_Inicial 2 bytes]), CRC (2 bytes).
// TipoCrc 7 = CRC-16/MODBUS (polinômio 0x8005 refletido = 0xA001, início 0xFFFF), sobre tudo antes do CRC, byte baixo primeiro.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using Solribex.Maquina.Cadastro.ServicoAplicacao.ComunicacaoController.ValidacaoFramesReceive;
using Solribex.Maquina.Embarcado.Componentes.Estruturas.EstruturasMotor;
using Solribex.Maquina.Embarcado.Componentes.Mensagens.Mensagens.MensagensMotor;

namespace Solribex.Maquina.Embarcado.Componentes.Estruturas.EstruturasMotor
{
    /// <summary>O corpo das mensagens do motor.</summary>
    public class CorpoOtimizado
    {
        public int Motorid { get; set; }
        public ushort PWM_Minimo_Inicial { get; set; }
    }

    /// <summary>O cabeçalho de uma mensagem: dá os seus componentes (código, CRC e campos).</summary>
    public class CorpoHeader(Mensagem mensagem)
    {
        public VComponentesBase VComponentesBase => new(mensagem);
    }

    /// <summary>Os componentes de uma mensagem: o que vai no quadro e no JSON.</summary>
    public class VComponentesBase(Mensagem mensagem)
    {
        public Mensagem Mensagem { get; } = mensagem;

        public string Serializar() => JsonSerializer.Serialize(new Dictionary<string, object>
        {
            ["Codigo"] = $"F{Mensagem.Codigo & 0xFFF:X3}",
            ["TipoCrc"] = Mensagem.TipoCrc,
            ["Motorid"] = Mensagem.CorpoOtimizado.Motorid,
            ["PWM_Minimo_Inicial"] = Mensagem.CorpoOtimizado.PWM_Minimo_Inicial,
        });
    }
}

namespace Solribex.Maquina.Embarcado.Componentes.Mensagens.Mensagens.MensagensMotor
{
    public abstract class Mensagem
    {
        public abstract ushort Codigo { get; }

        /// <summary>O corpo leva o PWM (F014/F015) ou só o motor (F013).</summary>
        public virtual bool ComPwm => true;

        public byte TipoCrc { get; set; }

        public CorpoOtimizado CorpoOtimizado { get; } = new();

        public CorpoHeader CorpoHeader => new(this);

        public VComponentesBase VComponentesBase => CorpoHeader.VComponentesBase;

        public static Mensagem? Criar(ushort codigo) => codigo switch
        {
            0xF013 => new MensagemMensagensMotorEnvioF013ConsultarConfigMotorPorIdModulo(),
            0xF014 => new MensagemMensagensMotorRecebimentoF014RetornoConsultarConfigMotorPorIdModulo(),
            0xF015 => new MensagemMensagensMotorEnvioF015AtualizarConfigMotorPorIdModulo(),
            _ => null,
        };
    }

    public class MensagemMensagensMotorEnvioF013ConsultarConfigMotorPorIdModulo : Mensagem
    {
        public override ushort Codigo => 0xF013;
        public override bool ComPwm => false;
    }

    public class MensagemMensagensMotorRecebimentoF014RetornoConsultarConfigMotorPorIdModulo : Mensagem
    {
        public override ushort Codigo => 0xF014;
    }

    public class MensagemMensagensMotorEnvioF015AtualizarConfigMotorPorIdModulo : Mensagem
    {
        public override ushort Codigo => 0xF015;
    }
}

namespace Solribex.Maquina.Cadastro.ServicoAplicacao.ComunicacaoController.ValidacaoFramesReceive
{
    /// <summary>A resposta do controlador a um comando: a mensagem que veio, se o quadro era válido.</summary>
    public class ResponseComandoMotor
    {
        public byte[] Bytes { get; set; } = [];
        public Mensagem? MensagemEvento { get; set; }
    }
}

namespace Bib.Comunicacao.ProtocoloFertil.MensagemEventoChanged
{
    public static class Crc16
    {
        /// <summary>O CRC que <paramref name="tipoCrc"/> diz; só o tipo 7 (CRC-16/MODBUS) existe.</summary>
        public static ushort Calcular(byte tipoCrc, ReadOnlySpan<byte> dados)
        {
            if (tipoCrc != 7)
                throw new NotSupportedException($"TipoCrc {tipoCrc} não suportado.");
            ushort crc = 0xFFFF;
            foreach (var b in dados)
            {
                crc ^= b;
                for (var i = 0; i < 8; i++)
                    crc = (crc & 1) != 0 ? (ushort)((crc >> 1) ^ 0xA001) : (ushort)(crc >> 1);
            }
            return crc;
        }
    }

    public static class Signal
    {
        public const byte Inicio = 0xAA;

        /// <summary>O quadro da mensagem: início, código, TipoCrc, tamanho, corpo e CRC.</summary>
        public static byte[] GerarBytes(VComponentesBase componentes)
        {
            var m = componentes.Mensagem;
            var corpo = new List<byte> { (byte)(m.CorpoOtimizado.Motorid >> 8), (byte)m.CorpoOtimizado.Motorid };
            if (m.ComPwm)
                corpo.AddRange([(byte)(m.CorpoOtimizado.PWM_Minimo_Inicial >> 8), (byte)m.CorpoOtimizado.PWM_Minimo_Inicial]);
            var quadro = new List<byte> { Inicio, (byte)(m.Codigo >> 8), (byte)m.Codigo, m.TipoCrc, (byte)corpo.Count };
            quadro.AddRange(corpo);
            var crc = Crc16.Calcular(m.TipoCrc, quadro.ToArray());
            quadro.AddRange([(byte)crc, (byte)(crc >> 8)]);
            return quadro.ToArray();
        }
    }

    public class Serializacao
    {
        /// <summary>A mensagem do quadro, ou null se o quadro está incompleto, é desconhecido ou o CRC não confere.</summary>
        public Mensagem? DesserializarMensagem(object? contexto, byte[]? bytes)
        {
            if (bytes is null || bytes.Length < 7 || bytes[0] != Signal.Inicio || bytes.Length != 7 + bytes[4])
                return null;
            var recebido = (ushort)(bytes[^2] | bytes[^1] << 8);
            try
            {
                if (Crc16.Calcular(bytes[3], bytes.AsSpan(0, bytes.Length - 2)) != recebido)
                    return null;
            }
            catch (NotSupportedException)
            {
                return null;
            }
            var mensagem = Mensagem.Criar((ushort)(bytes[1] << 8 | bytes[2]));
            if (mensagem is null || bytes[4] != (mensagem.ComPwm ? 4 : 2))
                return null;
            mensagem.TipoCrc = bytes[3];
            mensagem.CorpoOtimizado.Motorid = bytes[5] << 8 | bytes[6];
            if (mensagem.ComPwm)
                mensagem.CorpoOtimizado.PWM_Minimo_Inicial = (ushort)(bytes[7] << 8 | bytes[8]);
            return mensagem;
        }
    }

    public class SerializacaoEthernet
    {
        public byte[] Serializar(Mensagem mensagem) => Signal.GerarBytes(mensagem.CorpoHeader.VComponentesBase);

        /// <summary>A resposta dos bytes recebidos; sem resposta (ou quadro inválido) ela vem sem mensagem.</summary>
        public T? DesserializarResponsaveis<T>(byte[]? bytes) where T : ResponseComandoMotor, new() =>
            new T { Bytes = bytes ?? [], MensagemEvento = new Serializacao().DesserializarMensagem(null, bytes) };

        public bool IsValidMensagemResponse(ResponseComandoMotor? resposta) => resposta?.MensagemEvento is not null;
    }

    public static class Json
    {
        private static readonly Dictionary<string, string> Chaves = new()
        {
            ["Codigo"] = "Código", ["TipoCrc"] = "Tipo de CRC", ["Motorid"] = "Motor", ["PWM_Minimo_Inicial"] = "PWM mínimo inicial",
        };

        public static string ConverterStringParaJson(string texto) =>
            JsonNode.Parse(texto)!.ToJsonString(new JsonSerializerOptions { WriteIndented = true });

        public static string TraduzirChavesJson(string json)
        {
            var objeto = JsonNode.Parse(json)!.AsObject();
            var traduzido = new JsonObject();
            foreach (var (chave, valor) in objeto.ToList())
                traduzido[Chaves.GetValueOrDefault(chave, chave)] = valor?.DeepClone();
            return traduzido.ToJsonString(new JsonSerializerOptions { WriteIndented = true });
        }
    }
}

namespace Bib.Comunicacao.ProtocoloFertil.MensagemEventoChanged.Otimizacoes.MensagemMotor
{
    public static class OtimizadoHexadecimal
    {
        /// <summary>Hexadecimal compacto: cada sequência de um mesmo byte repetido vira "XX*n".</summary>
        public static string GerarOtimizado(byte[] bytes)
        {
            var texto = new StringBuilder();
            for (var i = 0; i < bytes.Length;)
            {
                var fim = i;
                while (fim + 1 < bytes.Length && bytes[fim + 1] == bytes[i])
                    fim++;
                texto.Append(bytes[i].ToString("X2")).Append(fim > i ? $"*{fim - i + 1}" : "").Append(' ');
                i = fim + 1;
            }
            return texto.ToString().TrimEnd();
        }
    }
}
