namespace GartaVio.Interfaces
{
    /// <summary>
    /// A screen that handles Back itself, e.g. to warn about unsaved changes; it pops itself.
    /// </summary>
    public interface IBackButtonWarning
    {
        void BackButtonPressed();
    }
}
