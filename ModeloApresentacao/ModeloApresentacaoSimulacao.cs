using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao.Base;
using Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao.Cadastro;

namespace Solribex.Maquina.Controladores.ControladorFertil.ModeloApresentacao;

/// <summary>Simulação de velocidade do controlador com motor hidráulico.</summary>
public class ModeloApresentacaoSimulacaoHidraulico(ModeloControladorFertil controlador) : ModeloApresentacaoSimulacaoBase(controlador);

/// <summary>Simulação de velocidade do controlador com motor posicional.</summary>
public class ModeloApresentacaoSimulacaoPosicional(ModeloControladorFertil controlador) : ModeloApresentacaoSimulacaoBase(controlador);
