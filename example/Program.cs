using System;
using System.Collections;
using Microsoft.Win32;

namespace PrinoTra.Example
{
    public class Program
    {
        /// <summary>
        /// Sorts a text file of names in place without repeats and prints them, then registers
        /// PrinoTra for demand loading and sends a command to the active drawing.
        /// </summary>
        public static void Main(string[] args)
        {
            ArrayList names = null;
            NF.ReadTxtFile(args[0], ref names);
            NF.ClearArrayList(ref names);
            NF.SortStringAndNumsic(names);
            NF.SaveTxtFile(args[0], names);
            foreach (object name in names)
            {
                Console.WriteLine(name);
            }

            // AutoCAD's part: an installed AutoCAD holds the Applications key of its release.
            string CADRegPath = CAD.GetCADRegPath();
            Registry.LocalMachine.CreateSubKey(CADRegPath).Close();
            CAD.AutoNetLoad("file:///" + typeof(CAD).Assembly.Location, "PrinoTra", 2);
            Console.WriteLine("HKLM\\" + CADRegPath + "PrinoTra loader: " + Registry.LocalMachine.OpenSubKey(CADRegPath + "PrinoTra").GetValue("loader"));

            CAD.Cmd("LINE");
            Console.WriteLine();
        }
    }
}
