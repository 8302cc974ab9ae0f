/*
 * Tests the CAD helpers against the registry, the VB settings store, the console and the running
 * AutoCAD application. Each test that sets Application.Version puts it back to 18.0, because
 * GetCADRegPath_FollowsRunningRelease expects the release 18 path before it changes anything. Any
 * registry key a test writes is removed in a finally block, so later tests and runs start from the
 * same state.
 */
using System;
using System.IO;
using Autodesk.AutoCAD.ApplicationServices;
using Microsoft.VisualBasic;
using Microsoft.Win32;
using Xunit;

namespace PrinoTra.Tests
{
    public class CADTests
    {
        [Fact]
        public void GetScale_ReadsDrawScaleSetting()
        {
            try
            {
                // A stored "250" must read as 2.5, so GetScale divides the setting by 100; a
                // stored "0" and a missing setting must both fall back to 1.0.
                Interaction.SaveSetting("示例CAD工具箱", "_DrawScale", "_DrawScale", "250");
                Assert.Equal(2.5, CAD.GetScale());
                Interaction.SaveSetting("示例CAD工具箱", "_DrawScale", "_DrawScale", "0");
                Assert.Equal(1.0, CAD.GetScale());
                Interaction.DeleteSetting("示例CAD工具箱");
                Assert.Equal(1.0, CAD.GetScale());
            }
            finally
            {
                // The false argument skips the missing-key error, since DeleteSetting has already
                // removed the key when the asserts pass.
                Registry.CurrentUser.DeleteSubKeyTree(@"Software\VB and VBA Program Settings\示例CAD工具箱", false);
            }
        }

        [Fact]
        public void GetCADRegPath_FollowsRunningRelease()
        {
            Assert.Equal(@"SOFTWARE\Autodesk\AutoCAD\R18.0\ACAD-8001:804\Applications\", CAD.GetCADRegPath());
            Application.Version = new Version(21, 0);
            try
            {
                // An unsupported release gives an empty path, not null.
                Assert.Equal("", CAD.GetCADRegPath());
            }
            finally
            {
                Application.Version = new Version(18, 0);
            }
        }

        [Fact]
        public void AutoNetLoad_RegistersPluginUnderInstalledRelease()
        {
            Application.Version = new Version(17, 0);
            string path = CAD.GetCADRegPath();
            string added = null;
            try
            {
                CAD.AutoNetLoad("file:///C:/Plugins/Tool.dll", "Tool", 4, "TOOLCMD");
                // Release 17 is not installed yet, so nothing may be registered.
                Assert.Null(Registry.LocalMachine.OpenSubKey(path + "Tool"));
                Application.Version = new Version(21, 0);
                CAD.AutoNetLoad("file:///C:/Plugins/Tool.dll", "Tool", 2);
                // With the empty path from release 21, any write would land directly under HKLM as
                // "Tool", which is why the finally block also deletes that key.
                Assert.Null(Registry.LocalMachine.OpenSubKey("Tool"));
                Application.Version = new Version(17, 0);

                // The returned key is deleted in the finally block when it is not null.
                added = InstalledAutoCAD.Seed(path);
                CAD.AutoNetLoad("file:///C:/Plugins/Tool.dll", "Tool", 4, "TOOLCMD");
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(path + "Tool"))
                {
                    Assert.Equal("C:/Plugins/Tool.dll", key.GetValue("loader"));
                    Assert.Equal(4, key.GetValue("LoadCtrls"));
                    Assert.Equal(1, key.GetValue("MANAGED"));
                    Assert.Equal("Tool", key.GetValue("DESCRIPTION"));
                    // Each command is stored in the Commands subkey under its own name.
                    Assert.Equal("TOOLCMD", key.OpenSubKey("Commands").GetValue("TOOLCMD"));
                }
            }
            finally
            {
                Application.Version = new Version(18, 0);
                Registry.LocalMachine.DeleteSubKeyTree("Tool", false);
                if (added != null)
                {
                    Registry.LocalMachine.DeleteSubKeyTree(added);
                }
            }
        }

        [Fact]
        public void Cmd_SendsCommandToActiveDrawing()
        {
            Document document = Application.DocumentManager.MdiActiveDocument;
            TextWriter console = Console.Out;
            StringWriter commandLine = new StringWriter();
            // Cmd echoes to the console, so standard output is captured and restored before
            // asserting.
            Console.SetOut(commandLine);
            try
            {
                CAD.Cmd("LINE");
            }
            finally
            {
                Console.SetOut(console);
            }
            Assert.Equal("\r\n命令:LINE\r\nLINE ", commandLine.ToString());
            // The command reaches the drawing with a trailing space appended.
            Assert.Equal("LINE ", document.SentStrings.Dequeue());
            // The handle SetFocus returns must be the active document's window, which shows that
            // Cmd focused it.
            Assert.Equal(document.Window.Handle, CAD.SetFocus(IntPtr.Zero));
        }
    }
}
