/*
 * Reads every user with one query each time All is read, mapping column 0 to UserId and column 1
 * to Name; it writes nothing.
 */
using System.Collections.Generic;
using TimeManager.Domain.Entities;

namespace TimeManager.Web.Models
{
    public class UserRepository : Repository, IUserRepository
    {
        public IEnumerable<User> All
        {
            get
            {
                return Query(r => new User { UserId = r.GetInt32(0), Name = r.GetString(1) },
                    "SELECT UserId, Name FROM Users");
            }
        }
    }

    public interface IUserRepository
    {
        IEnumerable<User> All { get; }
    }
}
