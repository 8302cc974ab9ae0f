// Stand-in for AutoCAD's .NET API (DatabaseServices): a drawing's database is only an identity here.
using Autodesk.AutoCAD.ApplicationServices;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public class Database
    {
    }

    public static class HostApplicationServices
    {
        public static Database WorkingDatabase
        {
            get { return Application.DocumentManager.MdiActiveDocument.Database; }
        }
    }
}
