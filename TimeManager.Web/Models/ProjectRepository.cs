/*
 * Reads projects from SQLite and queues inserts, updates and deletes in the Repository base, which
 * runs them only on Save. Reads go straight to the database, so queued changes are not seen until
 * they are saved. Categories are attached in memory: AllIncluding loads the whole category table
 * into a dictionary keyed by id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using TimeManager.Domain.Entities;

namespace TimeManager.Web.Models
{
    public class ProjectRepository : Repository, IProjectRepository
    {
        public IEnumerable<Project> All
        {
            get
            {
                return Query(r => new Project { ProjectId = r.GetInt32(0), Name = r.GetString(1), CategoryId = r.GetInt32(2) },
                    "SELECT ProjectId, Name, CategoryId FROM Projects");
            }
        }

        /// <summary>
        /// Only a Category include is acted on, and other member names are ignored; a CategoryId
        /// with no matching category makes the dictionary lookup throw KeyNotFoundException.
        /// </summary>
        public IEnumerable<Project> AllIncluding(params Expression<Func<Project, object>>[] includeProperties)
        {
            var projects = All.ToList();
            if (Includes(includeProperties, "Category"))
            {
                var categories = new CategoryRepository().All.ToDictionary(c => c.CategoryId);
                projects.ForEach(p => p.Category = categories[p.CategoryId]);
            }
            return projects;
        }

        public Project Find(int id)
        {
            // Loads every project and category and then picks the match, giving null for an
            // unknown id.
            return AllIncluding(project => project.Category).SingleOrDefault(p => p.ProjectId == id);
        }

        public void InsertOrUpdate(Project project)
        {
            // ProjectId 0 means a new row: the INSERT passes NULL to the INTEGER PRIMARY KEY so
            // SQLite assigns the id, follows the table's column order and leaves @p2 unused. The
            // passed object keeps ProjectId 0, so callers find the new row again by reading.
            // ProjectId 5 updates row 5.
            Change(project.ProjectId == 0
                ? "INSERT INTO Projects VALUES (NULL, @p0, @p1)"
                : "UPDATE Projects SET Name = @p0, CategoryId = @p1 WHERE ProjectId = @p2",
                project.Name, project.CategoryId, project.ProjectId);
        }

        public void Delete(int id)
        {
            // Queued until Save; the project's tasks then go with it through the cascade on
            // Tasks.ProjectId.
            Change("DELETE FROM Projects WHERE ProjectId = @p0", id);
        }
    }

    public interface IProjectRepository
    {
        IEnumerable<Project> All { get; }
        IEnumerable<Project> AllIncluding(params Expression<Func<Project, object>>[] includeProperties);
        Project Find(int id);
        void InsertOrUpdate(Project project);
        void Delete(int id);
        void Save();
    }
}
