using System.ComponentModel.DataAnnotations;

namespace TimeManager.Domain.Entities
{
    public class User
    {
        public int UserId { get; set; }

        [Required]
        public string Name { get; set; }
    }
}
