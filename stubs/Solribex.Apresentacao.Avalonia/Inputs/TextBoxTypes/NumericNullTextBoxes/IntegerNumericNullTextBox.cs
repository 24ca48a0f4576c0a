// Stand-in da biblioteca de controles do fabricante Solribex.Apresentacao.Avalonia (escrita a partir do uso).
namespace Solribex.Apresentacao.Avalonia.Inputs.TextBoxTypes.NumericNullTextBoxes;

/// <summary>Caixa de um número inteiro que pode ficar vazia.</summary>
public class IntegerNumericNullTextBox : NumericNullTextBox<int>
{
    protected override bool Decimais => false;
}
