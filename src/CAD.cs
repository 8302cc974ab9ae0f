/*
 * Helpers for an AutoCAD plug-in: they read a stored drawing scale, send a command line to the
 * active drawing, and register a managed assembly for automatic loading. Registration maps the
 * running AutoCAD version to a per-release Applications key under HKEY_LOCAL_MACHINE through
 * GetCADRegPath, and AutoNetLoad writes the loader values beneath that key. Failures during
 * registration are recorded in the Visual Basic project-error state and shown as a message box
 * rather than thrown.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.Win32;
using Autodesk.AutoCAD.ApplicationServices;

namespace PrinoTra
{
    public class CAD
    {
        /// <summary>
        /// Win32 focus call that Cmd uses to give the drawing window keyboard focus before a
        /// command is queued.
        /// </summary>
        [DllImport("user32", EntryPoint = "SetFocus", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr SetFocus(IntPtr hwnd);

        public static double GetScale()
        {
            // The setting holds a percentage as text, defaulting to "100"; Val reads leading
            // numeric text, so a non-numeric value becomes 0, and the checked cast throws
            // OverflowException when the rounded value falls outside the int range.
            int drawScale = checked((int)Math.Round(Conversion.Val(Interaction.GetSetting("示例CAD工具箱", "_DrawScale", "_DrawScale", "100"))));
            double result;
            // A stored 250 gives 2.5, and 0 falls back to 1.0 so callers never receive a zero
            // scale; negative values pass through unchanged.
            if (drawScale != 0)
            {
                result = drawScale / 100d;
            }
            else
            {
                result = 1.0;
            }
            return result;
        }

        public static void Cmd(string Cmd)
        {
            SetFocus(Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Window.Handle);
            // The window that gets focus belongs to MdiActiveDocument, while the command goes to
            // whichever document owns the working database.
            Autodesk.AutoCAD.ApplicationServices.Document document = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.GetDocument(Autodesk.AutoCAD.DatabaseServices.HostApplicationServices.WorkingDatabase);
            document.Editor.WriteMessage("\r\n命令:" + Cmd + "\r\n");
            // The trailing space acts as Enter to submit the command, and the last argument asks
            // AutoCAD to echo it.
            document.SendStringToExecute(Cmd + " ", false, false, true);
        }

        public static void AutoNetLoad(string AppPath, string AppName, int LoadCtrls, params string[] CMDs)
        {
            if (Strings.StrComp(Strings.LCase(Strings.Left(AppPath, 8)), "file:///", CompareMethod.Binary) == 0)
            {
                AppPath = Strings.Mid(AppPath, 9);
            }
            try
            {
                string CADRegPath = CAD.GetCADRegPath();
                RegistryKey reg = Registry.LocalMachine;
                RegistryKey regkey, appKey;
                // An unlisted release gives an empty path, which would open the hive's root itself.
                regkey = Operators.CompareString(CADRegPath, "", false) == 0 ? null : reg.OpenSubKey(CADRegPath, true);
                if (regkey != null)
                {
                    // Every path from GetCADRegPath ends in a backslash, so the new subkey can be
                    // reopened for writing by appending AppName directly.
                    regkey.CreateSubKey(AppName).Close();
                    appKey = reg.OpenSubKey(CADRegPath + AppName, true);
                    appKey.SetValue("loader", AppPath);
                    appKey.SetValue("LoadCtrls", LoadCtrls);
                    appKey.SetValue("MANAGED", 1);
                    appKey.SetValue("DESCRIPTION", AppName);
                    // Only a LoadCtrls value of 4 writes a Commands subkey, storing each name in
                    // CMDs as both value name and data.
                    if (LoadCtrls == 4)
                    {
                        appKey.CreateSubKey("Commands").Close();
                        RegistryKey subkey = reg.OpenSubKey(CADRegPath + AppName + "\\Commands", true);
                        foreach (string c in CMDs)
                        {
                            subkey.SetValue(c, c);
                        }
                        subkey.Close();
                    }
                    appKey.Close();
                    regkey.Close();
                }
            }
            catch (Exception ex)
            {
                // Any exception, including a denied write to HKEY_LOCAL_MACHINE, is stored in Err
                // instead of propagating; the message box below reports it, and the error is
                // cleared afterwards so it cannot leak into later Err checks.
                ProjectData.SetProjectError(ex);
            }
            if (Information.Err().Number > 0)
            {
                Interaction.MsgBox("添加失败", MsgBoxStyle.OkOnly, null);
            }
            ProjectData.ClearProjectError();
        }

        public static string GetCADRegPath()
        {
            string Ver = Autodesk.AutoCAD.ApplicationServices.Application.Version.ToString().Substring(0, 4);
            string result = "";
            string left = Ver;
            if (Operators.CompareString(left, "16.2", false) == 0)
            {
                result = @"SOFTWARE\Autodesk\AutoCAD\R16.2\ACAD-4001:804\Applications\";
            }
            else if (Operators.CompareString(left, "17.0", false) == 0)
            {
                result = @"SOFTWARE\Autodesk\AutoCAD\R17.0\ACAD-5001:804\Applications\";
            }
            else if (Operators.CompareString(left, "17.1", false) == 0)
            {
                result = @"SOFTWARE\Autodesk\AutoCAD\R17.1\ACAD-6001:804\Applications\";
            }
            else if (Operators.CompareString(left, "17.2", false) == 0)
            {
                result = @"SOFTWARE\Autodesk\AutoCAD\R17.2\ACAD-7001:804\Applications\";
            }
            else if (Operators.CompareString(left, "18.0", false) == 0)
            {
                result = @"SOFTWARE\Autodesk\AutoCAD\R18.0\ACAD-8001:804\Applications\";
            }
            else if (Operators.CompareString(left, "18.1", false) == 0)
            {
                result = @"SOFTWARE\Autodesk\AutoCAD\R18.1\ACAD-9001:804\Applications\";
            }
            else if (Operators.CompareString(left, "18.2", false) == 0)
            {
                result = @"SOFTWARE\Autodesk\AutoCAD\R18.2\ACAD-A001:804\Applications\";
            }
            else if (Operators.CompareString(left, "19.0", false) == 0)
            {
                result = @"SOFTWARE\Autodesk\AutoCAD\R19.0\ACAD-B001:804\Applications\";
            }
            else if (Operators.CompareString(left, "19.1", false) == 0)
            {
                result = @"SOFTWARE\Autodesk\AutoCAD\R19.1\ACAD-D001:804\Applications\";
            }
            else if (Operators.CompareString(left, "20.0", false) == 0)
            {
                result = @"SOFTWARE\Autodesk\AutoCAD\R20.0\ACAD-E001:804\Applications\";
            }
            else if (Operators.CompareString(left, "20.1", false) == 0)
            {
                result = @"SOFTWARE\Autodesk\AutoCAD\R20.1\ACAD-F001:804\Applications\";
            }
            return result;
        }
    }
}
