// Stand-in for the maker's AbSettingsKeeper library: the per-user settings folder of a program.
using System;
using System.IO;
using AbSettingsKeeper.Managers;

namespace AbSettingsKeeper.Managers
{
    public enum ManagerType
    {
        AppDataRoaming
    }
}

namespace AbSettingsKeeper
{
    public class SettingsKeeper
    {
        /// <summary>
        /// The settings live in the program's folder under the roaming AppData folder, made here
        /// when createFolder is set.
        /// </summary>
        public SettingsKeeper( ManagerType managerType, string appName, bool createFolder )
        {
            if (createFolder)
            {
                Directory.CreateDirectory( Path.Combine( Environment.GetFolderPath( Environment.SpecialFolder.ApplicationData ), appName ) );
            }
        }
    }
}
