// Stand-in for AutoCAD's .NET API (ApplicationServices): one open drawing, whose command
// line is standard output. AutoCAD itself cannot run here.
using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.DatabaseServices;

namespace Autodesk.AutoCAD.ApplicationServices
{
    public static class Application
    {
        public static DocumentCollection DocumentManager { get; } = new DocumentCollection();

        /// <summary>The running AutoCAD's release; 18.0 is AutoCAD 2010. Set it to play another release.</summary>
        public static Version Version { get; set; } = new Version(18, 0);
    }

    public class DocumentCollection
    {
        public Document MdiActiveDocument { get; } = new Document();

        /// <summary>The open document that holds db, or null.</summary>
        public Document GetDocument(Database db)
        {
            return MdiActiveDocument.Database == db ? MdiActiveDocument : null;
        }
    }

    public class Document
    {
        public Window Window { get; } = new Window();
        public Editor Editor { get; } = new Editor();
        public Database Database { get; } = new Database();

        /// <summary>The command strings sent to be executed, oldest first.</summary>
        public Queue<string> SentStrings { get; } = new Queue<string>();

        public void SendStringToExecute(string command, bool activate, bool wrapUpInactiveDoc, bool echoCommand)
        {
            if (echoCommand)
            {
                Editor.WriteMessage(command);
            }
            SentStrings.Enqueue(command);
        }
    }

    public class Window
    {
        public IntPtr Handle
        {
            get { return new IntPtr(GetHashCode()); }
        }
    }

    public class Editor
    {
        public void WriteMessage(string message)
        {
            Console.Write(message);
        }
    }
}
