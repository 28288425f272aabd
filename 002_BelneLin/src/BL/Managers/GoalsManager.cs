/*
 * Looks up a student's goals for one service type from the stored models and orders them; one
 * overload also lays the accuracy values chosen for a session over copies of those goals.
 */
using System.Collections.Generic;
using System.Linq;
using BelneLin.BL.Models;
using Newtonsoft.Json;

namespace BelneLin.BL.Managers
{
    public class GoalsManager : YMBaseModelManager<Goal>
    {
        public GoalsManager(bool saveToDisk) : base(saveToDisk) { }

        public IEnumerable<Goal> GetGoalsForStudent(string stdID, string serviceType) =>
            Models.Where(x => x.StdID == stdID && x.ServiceType == serviceType).OrderByDescending(x => x.GoalFreq);

        public IEnumerable<Goal> GetGoalsForStudent(string stdID, string serviceType, GoalAccuracy[] selectedGoals)
        {
            var goals = Models.Where(x => x.StdID == stdID && x.ServiceType == serviceType);

            // The JSON round-trip yields new Goal objects, so setting Accuracy below leaves the
            // stored models untouched.
            goals = JsonConvert.DeserializeObject<Goal[]>(JsonConvert.SerializeObject(goals));
            var goalCopies = goals as Goal[] ?? goals.ToArray();

            if (selectedGoals != null)
            {
                foreach (var goal in goalCopies)
                {
                    var goalAccs = selectedGoals.Where(selectedGoal => goal.RecNum == selectedGoal.GoalID);
                    
                    // If several selections share one GoalID, the last one's accuracy wins.
                    foreach (var goalAcc in goalAccs)
                    {
                        goal.Accuracy = goalAcc.Accuracy;
                    }
                }
            }
            // Highest accuracy comes first, with ties ordered by ascending GoalFreq.
            return goalCopies.OrderByDescending(x => x.Accuracy).ThenBy(x => x.GoalFreq);
        }
    }
}
