/*
 * Holds one user row, an id and a name, as UserRepository maps them.
 */
namespace TimeManager.Domain.Entities
{
    public class User
    {
        public int UserId { get; set; }

        public string Name { get; set; }
    }
}
