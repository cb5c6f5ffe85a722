/*
 * Holds one project row; Category stays null unless ProjectRepository.AllIncluding is asked to
 * include it.
 */
using System.ComponentModel.DataAnnotations;

namespace TimeManager.Domain.Entities
{
    public class Project
    {
        public int ProjectId { get; set; }

        [Required]
        public string Name { get; set; }

        [Required]
        public int CategoryId { get; set; }

        public virtual Category Category { get; set; }
    }
}
