/*
 * Holds one category row, an id and a name, as CategoryRepository maps them.
 */
namespace TimeManager.Domain.Entities
{
    public class Category
    {
        public int CategoryId { get; set; }

        public string Name { get; set; }
    }
}
