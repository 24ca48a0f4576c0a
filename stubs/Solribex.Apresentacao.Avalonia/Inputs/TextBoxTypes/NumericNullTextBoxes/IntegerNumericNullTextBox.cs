// Stand-in for the maker's control library Solribex.Apresentacao.Avalonia (written from its callers).
namespace Solribex.Apresentacao.Avalonia.Inputs.TextBoxTypes.NumericNullTextBoxes;

/// <summary>A box for a whole number that may be empty.</summary>
public class IntegerNumericNullTextBox : NumericNullTextBox<int>
{
    protected override bool Decimais => false;
}
