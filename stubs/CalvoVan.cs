// Stand-in for the maker's CalvoVan library: access to the Windows Task Scheduler through the
// TaskScheduler package.
using Microsoft.Win32.TaskScheduler;

namespace CalvoVan
{
    public static class StaticTaskService
    {
        /// <summary>
        /// The tasks of the Task Scheduler's root folder.
        /// </summary>
        public static TaskCollection GetAllTasks()
        {
            return TaskService.Instance.RootFolder.Tasks;
        }
    }
}
