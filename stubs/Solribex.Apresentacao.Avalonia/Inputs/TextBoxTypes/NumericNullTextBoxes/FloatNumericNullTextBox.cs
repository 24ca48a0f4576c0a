// Stand-in for the maker's control library Solribex.Apresentacao.Avalonia (written from its callers).
namespace Solribex.Apresentacao.Avalonia.Inputs.TextBoxTypes.NumericNullTextBoxes;

/// <summary>A box for a decimal number that may be empty ('.' or ',' as separator).</summary>
public class FloatNumericNullTextBox : NumericNullTextBox<float>
{
    protected override bool Decimais => true;
}
