/*
 * Maps task rows between SQLite and Task objects, with Duration kept as ticks in an INTEGER
 * column. Reads query the database at once, while InsertOrUpdate and Delete queue statements that
 * run on Save of the same instance. User and Project are attached in memory by loading the whole
 * Users or Projects table into a dictionary keyed by id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using TimeManager.Domain.Entities;

namespace TimeManager.Web.Models
{
    public class TaskRepository : Repository, ITaskRepository
    {
        public IEnumerable<Task> All
        {
            get
            {
                // Column indexes follow the SELECT list; a stored Duration of 54000000000 ticks
                // reads back as 1 h 30 min.
                return Query(r => new Task { TaskId = r.GetInt32(0), Description = r.GetString(1), TimeStart = r.GetDateTime(2),
                    Duration = TimeSpan.FromTicks(r.GetInt64(3)), UserId = r.GetInt32(4), ProjectId = r.GetInt32(5) },
                    "SELECT TaskId, Description, TimeStart, Duration, UserId, ProjectId FROM Tasks");
            }
        }

        /// <summary>
        /// Only User and Project includes are recognised. The attached Project comes from
        /// ProjectRepository.All, so its Category stays null. An id with no row in the other table
        /// makes the dictionary lookup throw.
        /// </summary>
        public IEnumerable<Task> AllIncluding(params Expression<Func<Task, object>>[] includeProperties)
        {
            var tasks = All.ToList();
            if (Includes(includeProperties, "User"))
            {
                var users = new UserRepository().All.ToDictionary(u => u.UserId);
                tasks.ForEach(t => t.User = users[t.UserId]);
            }
            if (Includes(includeProperties, "Project"))
            {
                var projects = new ProjectRepository().All.ToDictionary(p => p.ProjectId);
                tasks.ForEach(t => t.Project = projects[t.ProjectId]);
            }
            return tasks;
        }

        public Task Find(int id)
        {
            // Loads all tasks, users and projects and then picks the match, giving null for an
            // unknown id.
            return AllIncluding(task => task.User, task => task.Project).SingleOrDefault(t => t.TaskId == id);
        }

        public void InsertOrUpdate(Task task)
        {
            // TaskId 0 inserts with a NULL id, so SQLite assigns one. Six values are bound in both
            // cases: the INSERT uses @p0 to @p4 in the table's column order, and only the UPDATE
            // uses @p5. Duration is written as Ticks to match GetInt64 on the read side.
            Change(task.TaskId == 0
                ? "INSERT INTO Tasks VALUES (NULL, @p0, @p1, @p2, @p3, @p4)"
                : "UPDATE Tasks SET Description = @p0, TimeStart = @p1, Duration = @p2, UserId = @p3, ProjectId = @p4 WHERE TaskId = @p5",
                task.Description, task.TimeStart, task.Duration.Ticks, task.UserId, task.ProjectId, task.TaskId);
        }

        public void Delete(int id)
        {
            // Queued until Save on this instance.
            Change("DELETE FROM Tasks WHERE TaskId = @p0", id);
        }
    }

    public interface ITaskRepository
    {
        IEnumerable<Task> All { get; }
        IEnumerable<Task> AllIncluding(params Expression<Func<Task, object>>[] includeProperties);
        Task Find(int id);
        void InsertOrUpdate(Task task);
        void Delete(int id);
        void Save();
    }
}
