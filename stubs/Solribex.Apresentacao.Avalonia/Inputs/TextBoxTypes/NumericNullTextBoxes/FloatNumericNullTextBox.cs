// Stand-in da biblioteca de controles do fabricante Solribex.Apresentacao.Avalonia (escrita a partir do uso).
namespace Solribex.Apresentacao.Avalonia.Inputs.TextBoxTypes.NumericNullTextBoxes;

/// <summary>Caixa de um número decimal que pode ficar vazia.</summary>
public class FloatNumericNullTextBox : NumericNullTextBox<float>
{
    protected override bool Decimais => true;
}
