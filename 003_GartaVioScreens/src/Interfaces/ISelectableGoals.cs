using BelneLin.BL.Models;

namespace GartaVio.Interfaces
{
    /// <summary>
    /// Receives the goals rated on GoalListFragment.
    /// </summary>
    public interface ISelectableGoals
    {
        void GoalsSelected(GoalAccuracy[] selectedGoals);
    }
}
