/*
 * Carries task form input checked by data annotations. The start is split into separate date and
 * time strings, and Duration is a TimeSpan. UserId and ProjectId are required keys, each paired
 * with a virtual navigation property.
 */
using System;
using System.ComponentModel.DataAnnotations;

using TimeManager.Domain.Entities;

namespace TimeManager.Web.ViewModels
{
    public class TaskViewModel
    {
        public int TaskId { get; set; }

        [Required]
        public string Description { get; set; }

        [Required]
        public string TimeStartDate { get; set; }

        [Required]
        public string TimeStartTime { get; set; }

        [Required]
        public TimeSpan Duration { get; set; }

        [Required]
        public int UserId { get; set; }

        public virtual User User { get; set; }

        [Required]
        public int ProjectId { get; set; }

        public virtual Project Project { get; set; }
    }
}
