namespace GartaVio.Interfaces
{
    /// <summary>
    /// The activity that hosts the screens: fragments are pushed into its container and popped
    /// off its back stack.
    /// </summary>
    public interface INavigationController
    {
        /// <summary>
        /// A pushed screen goes on the back stack unless addToStack is false, so Back returns to
        /// the screen it was opened from.
        /// </summary>
        void PushFragment(AndroidX.Fragment.App.Fragment fragment, bool addToStack = true, string tag = null);

        /// <summary>
        /// With a tag, pops back to the screen pushed under it; without one, pops the top screen.
        /// </summary>
        void PopFragment(string tag = null);
    }
}
