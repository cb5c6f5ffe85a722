/*
 * Carries one name with its summed hours; the report tests read it for both user and project
 * totals.
 */
namespace TimeManager.Web.ViewModels
{
    public class UserTotalsViewModel
    {
        public string Name { get; set; }

        public int UserId { get; set; }

        public double TotalHours { get; set; }
    }
}
