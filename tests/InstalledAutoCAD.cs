using Microsoft.Win32;

namespace PrinoTra.Tests
{
    internal static class InstalledAutoCAD
    {
        /// <summary>
        /// Creates a LocalMachine key as an installed AutoCAD holds it, and returns the first key
        /// of its path that was not there before, for the test to remove after.
        /// </summary>
        public static string Seed(string path)
        {
            string added = path;
            for (int i = path.IndexOf('\\'); i > 0; i = path.IndexOf('\\', i + 1))
            {
                if (Registry.LocalMachine.OpenSubKey(path.Substring(0, i)) == null)
                {
                    added = path.Substring(0, i);
                    break;
                }
            }
            Registry.LocalMachine.CreateSubKey(path).Close();
            return added;
        }
    }
}
