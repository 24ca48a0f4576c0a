// Stand-in do programa hospedeiro: um sensor do controlador fertil, como o terminal o publica.
using System.ComponentModel;

namespace Solribex.Maquina.Cadastro.ServicoAplicacao.DominioControlador.ModuloFertil.Sensores;

public partial class SensoresFertil : INotifyPropertyChanged
{
    public event PropertyChangedEventHandler? PropertyChanged;

    protected void Notificar(string propriedade) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propriedade));
}
