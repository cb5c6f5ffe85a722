using System.ComponentModel.DataAnnotations;

namespace TimeManager.Domain.Entities
{
    public class Category
    {
        public int CategoryId { get; set; }

        [Required]
        public string Name { get; set; }
    }
}
