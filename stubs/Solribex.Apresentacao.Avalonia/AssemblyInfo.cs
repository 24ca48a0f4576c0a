// Stand-in da biblioteca de controles do fabricante Solribex.Apresentacao.Avalonia (escrita a partir do uso).
using Avalonia.Metadata;

[assembly: XmlnsDefinition("https://github.com/avaloniaui/solribex", "Solribex.Apresentacao.Avalonia.Buttons")]
[assembly: XmlnsDefinition("https://github.com/avaloniaui/solribex", "Solribex.Apresentacao.Avalonia.Controles")]
[assembly: XmlnsDefinition("https://github.com/avaloniaui/solribex", "Solribex.Apresentacao.Avalonia.Converters")]
[assembly: XmlnsDefinition("https://github.com/avaloniaui/solribex", "Solribex.Apresentacao.Avalonia.Expanders")]
[assembly: XmlnsDefinition("https://github.com/avaloniaui/solribex", "Solribex.Apresentacao.Avalonia.Headers")]
[assembly: XmlnsDefinition("https://github.com/avaloniaui/solribex", "Solribex.Apresentacao.Avalonia.Inputs")]
[assembly: XmlnsDefinition("https://github.com/avaloniaui/solribex", "Solribex.Apresentacao.Avalonia.Inputs.TextBoxTypes")]
[assembly: XmlnsDefinition("https://github.com/avaloniaui/solribex", "Solribex.Apresentacao.Avalonia.Inputs.TextBoxTypes.NumericNullTextBoxes")]
[assembly: XmlnsDefinition("https://github.com/avaloniaui/solribex", "Solribex.Apresentacao.Avalonia.Inputs.TextBoxTypes.NumericTextBoxes")]
[assembly: XmlnsDefinition("https://github.com/avaloniaui/solribex", "Solribex.Apresentacao.Avalonia.Layout")]
[assembly: XmlnsDefinition("https://github.com/avaloniaui/solribex", "Solribex.Apresentacao.Avalonia.MarkupExtensions")]
[assembly: XmlnsDefinition("https://github.com/avaloniaui/solribex", "Solribex.Apresentacao.Avalonia.PopUp.DialogHostComp")]
[assembly: XmlnsDefinition("https://github.com/avaloniaui/solribex", "Solribex.Apresentacao.Avalonia.Preview")]
[assembly: XmlnsDefinition("https://github.com/avaloniaui/solribex", "Solribex.Apresentacao.Avalonia.ProgressBars")]
