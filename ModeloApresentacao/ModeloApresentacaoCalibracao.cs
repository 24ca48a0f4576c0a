using Solribex.Maquina.Cadastro.ServicoAplicacao.DominioControlador.ModuloFertil.TiposControlador;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao.Base;

namespace Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao;

/// <summary>Calibração por coletas de um motor hidráulico.</summary>
public class ModeloApresentacaoCalibracaoHidraulico(IdentidadeTipoControladorFertil identidade) : ModeloApresentacaoCalibracaoBase(identidade);

/// <summary>Calibração por coletas de um motor posicional.</summary>
public class ModeloApresentacaoCalibracaoPosicional(IdentidadeTipoControladorFertil identidade) : ModeloApresentacaoCalibracaoBase(identidade);
