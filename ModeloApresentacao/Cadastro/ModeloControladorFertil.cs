using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Solribex.Maquina.Cadastro.ServicoAplicacao;
using Solribex.Maquina.Cadastro.ServicoAplicacao.DominioControlador.ModuloFertil.TiposControlador;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao.Base;

namespace Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao.Cadastro;

/// <summary>O estado de um controlador fertil: produtos, seções e parâmetros; as telas leem e gravam aqui.</summary>
public partial class ModeloControladorFertil : ModeloBase
{
    public ModeloControladorFertil(IdentidadeTipoControladorFertil identidade) => Identidade = identidade;

    public IdentidadeTipoControladorFertil Identidade { get; }

    public ObservableCollection<ProdutoFertil> Produtos { get; } = new();

    private string _tipoDeControle = "Hidráulico";
    public string TipoDeControle { get => _tipoDeControle; set => Definir(ref _tipoDeControle, value); }

    private int _quantidadeDeSecoes;
    public int QuantidadeDeSecoes { get => _quantidadeDeSecoes; set => Definir(ref _quantidadeDeSecoes, value); }

    /// <summary>Largura de trabalho da máquina, em metros.</summary>
    private float _larguraTrabalho;
    public float LarguraTrabalho { get => _larguraTrabalho; set => Definir(ref _larguraTrabalho, value); }

    /// <summary>Velocidade teórica de trabalho, em km/h.</summary>
    private uint _velocidadeTeorica;
    public uint VelocidadeTeorica { get => _velocidadeTeorica; set => Definir(ref _velocidadeTeorica, value); }

    /// <summary>O controlador cadastrado no registro do terminal.</summary>
    public static ModeloControladorFertil Obter(IdentidadeTipoControladorFertil identidade) =>
        RegistroControladores.Obter<ModeloControladorFertil>(identidade);

    /// <summary>Grava o estado no registro do terminal.</summary>
    public void Salvar() => RegistroControladores.Salvar(Identidade, this);
}

/// <summary>Um produto do controlador: o seu tanque, a sua calibração e os parâmetros do teste do motor.</summary>
public partial class ProdutoFertil : ModeloBase
{
    private string _nome = string.Empty;
    public string Nome { get => _nome; set => Definir(ref _nome, value); }

    /// <summary>Capacidade do tanque, em kg.</summary>
    private float _capacidadeTanque;
    public float CapacidadeTanque { get => _capacidadeTanque; set => Definir(ref _capacidadeTanque, value); }

    /// <summary>Nível atual do tanque, em kg.</summary>
    private float _nivelTanque;
    public float NivelTanque
    {
        get => _nivelTanque;
        set { if (Definir(ref _nivelTanque, value)) Notificar(nameof(NivelBaixo)); }
    }

    /// <summary>Abaixo deste nível (kg) o tanque está em nível baixo.</summary>
    private float _alarmeBaixoNivel;
    public float AlarmeBaixoNivel
    {
        get => _alarmeBaixoNivel;
        set { if (Definir(ref _alarmeBaixoNivel, value)) Notificar(nameof(NivelBaixo)); }
    }

    public bool NivelBaixo => NivelTanque < AlarmeBaixoNivel;

    /// <summary>Calibração: kg por volta do motor dosador (0 = sem calibração).</summary>
    private float _calibracao;
    public float Calibracao { get => _calibracao; set => Definir(ref _calibracao, value); }

    /// <summary>As coletas que deram a calibração atual.</summary>
    public ObservableCollection<AmostraCalibracao> AmostrasCalibracao { get; } = new();

    /// <summary>Grava a calibração dada pelas coletas: o peso total sobre as voltas totais.</summary>
    public void GravarCalibracao(IEnumerable<AmostraCalibracao> amostras)
    {
        var lista = amostras.ToList();
        AmostrasCalibracao.Clear();
        lista.ForEach(AmostrasCalibracao.Add);
        Calibracao = lista.Sum(a => a.Peso) / lista.Sum(a => a.Voltas);
    }

    /// <summary>Dose teórica, em kg/ha.</summary>
    private float _doseTeorica;
    public float DoseTeorica { get => _doseTeorica; set => Definir(ref _doseTeorica, value); }

    /// <summary>Dose real aplicada, em kg/ha.</summary>
    private float _doseReal;
    public float DoseReal { get => _doseReal; set => Definir(ref _doseReal, value); }

    /// <summary>Desvio da dose real sobre a teórica, em %.</summary>
    public float DesvioDose => DoseTeorica == 0 ? 0 : (DoseReal - DoseTeorica) / DoseTeorica * 100;

    private uint _girosNoTesteDoMotor;
    public uint GirosNoTesteDoMotor { get => _girosNoTesteDoMotor; set => Definir(ref _girosNoTesteDoMotor, value); }

    private uint _rpmNoTesteDoMotor;
    public uint RpmNoTesteDoMotor { get => _rpmNoTesteDoMotor; set => Definir(ref _rpmNoTesteDoMotor, value); }

    public ObservableCollection<SecaoFertil> Secoes { get; } = new();

    /// <summary>O motor do produto (o da sua primeira seção).</summary>
    public int IdMotor => Secoes.Count > 0 ? Secoes[0].IdMotor : 0;
}

/// <summary>Uma seção de um produto: cada seção tem o seu motor dosador.</summary>
public partial class SecaoFertil : ModeloBase
{
    public int Numero { get; init; }

    public int IdMotor { get; init; }

    public string Nome => $"{StringsFertil.Secao} {Numero}";

    /// <summary>RPM máximo medido no teste de RPM máximo.</summary>
    private float _rpmMaximo;
    public float RpmMaximo { get => _rpmMaximo; set => Definir(ref _rpmMaximo, value); }
}

/// <summary>Uma coleta da calibração: o peso coletado em tantas voltas do motor.</summary>
public record AmostraCalibracao(int Numero, float Peso, float Voltas)
{
    public float KgPorVolta => Peso / Voltas;
}
