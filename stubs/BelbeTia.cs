// Stand-in for the maker's BelbeTia library: view-model base, shell helper and licence levels.
using System.ComponentModel;
using System.Diagnostics;

namespace BelbeTia
{
    public class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void InvokePropertyChanged( string propertyName )
        {
            PropertyChanged?.Invoke( this, new PropertyChangedEventArgs( propertyName ) );
        }
    }


    public static class Helper
    {
        /// <summary>
        /// Opens a URL or a file with the program the shell associates with it.
        /// </summary>
        public static void CreateProcess( string target )
        {
            Process.Start( new ProcessStartInfo( target ) { UseShellExecute = true } );
        }
    }


    public enum LicenseLevel
    {
        License_Standard_UnRegistered,
        License_Trial
    }
}
