/*
 * Holds one task row; User and Project stay null unless TaskRepository.AllIncluding is asked to
 * fill them.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace TimeManager.Domain.Entities
{
    public class Task
    {
        public int TaskId { get; set; }

        [Required]
        public string Description { get; set; }

        [Required]
        public DateTime TimeStart { get; set; }

        /// <summary>
        /// Stored as a count of ticks in an INTEGER column and rebuilt with TimeSpan.FromTicks.
        /// </summary>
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
