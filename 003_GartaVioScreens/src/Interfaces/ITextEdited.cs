namespace GartaVio.Interfaces
{
    /// <summary>
    /// Receives the text edited on TextEntryFragment.
    /// </summary>
    public interface ITextEdited
    {
        void TextEdited(string editedText);
    }
}
