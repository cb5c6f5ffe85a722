/*
 * Reads every category with one query each time All is read, mapping column 0 to CategoryId and
 * column 1 to Name; it writes nothing.
 */
using System.Collections.Generic;
using TimeManager.Domain.Entities;

namespace TimeManager.Web.Models
{
    public class CategoryRepository : Repository, ICategoryRepository
    {
        public IEnumerable<Category> All
        {
            get
            {
                return Query(r => new Category { CategoryId = r.GetInt32(0), Name = r.GetString(1) },
                    "SELECT CategoryId, Name FROM Categories");
            }
        }
    }

    public interface ICategoryRepository
    {
        IEnumerable<Category> All { get; }
    }
}
