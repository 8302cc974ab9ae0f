/*
 * Tests the NF helpers for AutoCAD registry lookups, string and list handling, time stamps, point
 * geometry, path splitting and text file I/O. Registry tests seed a release key and delete it in
 * finally. File tests work in a fresh temporary folder that is removed recursively at the end.
 */
using System;
using System.Collections;
using System.IO;
using System.Text.RegularExpressions;
using Microsoft.Win32;
using Xunit;

namespace PrinoTra.Tests
{
    public class NFTests
    {
        [Fact]
        public void GetAutoCAD_SetupPath_ReadsLocationOfInstalledRelease()
        {
            string path = @"SOFTWARE\Autodesk\AutoCAD\R17.2\ACAD-7001:804\";
            string added = InstalledAutoCAD.Seed(path);
            try
            {
                Registry.LocalMachine.OpenSubKey(path, true).SetValue("Location", @"C:\Program Files\AutoCAD 2009");
                // Year 2009 maps to the seeded R17.2 key; years with no seeded key give an empty
                // string.
                Assert.Equal(@"C:\Program Files\AutoCAD 2009", NF.GetAutoCAD_SetupPath(2009));
                Assert.Equal("", NF.GetAutoCAD_SetupPath(2008));
                Assert.Equal("", NF.GetAutoCAD_SetupPath(2005));
            }
            finally
            {
                Registry.LocalMachine.DeleteSubKeyTree(added);
            }
        }

        [Fact]
        public void GetAutoCAD_RegistryPath_KnowsReleasesByName()
        {
            Assert.Equal(@"SOFTWARE\Autodesk\AutoCAD\R18.2\ACAD-A001:804\", NF.GetAutoCAD_RegistryPath("AutoCAD2012"));
            // An unknown name gives null here, unlike the empty string GetCADRegPath returns.
            Assert.Null(NF.GetAutoCAD_RegistryPath("AutoCAD2017"));
        }

        [Fact]
        public void Str2Arr_SplitsWithoutEmptyTokens()
        {
            string[] arr = null;
            string div = "";
            // An empty divider is replaced by a space and handed back through the ref parameter.
            // Leading, trailing and repeated separators produce no empty tokens.
            NF.Str2Arr("  a  b c ", ref arr, ref div);
            Assert.Equal(new[] { "a", "b", "c" }, arr);
            Assert.Equal(" ", div);

            arr = null;
            div = ",";
            NF.Str2Arr("x,,y", ref arr, ref div);
            Assert.Equal(new[] { "x", "y" }, arr);
        }

        [Fact]
        public void InStr_N_CountsCharacter()
        {
            // Counts occurrences, so "a,b,c" holds two commas.
            Assert.Equal(2, NF.InStr_N("a,b,c", ","));
        }

        [Fact]
        public void ClearArrayList_KeepsFirstOccurrencesInOrder()
        {
            // Values compare numerically, so 1.0 counts as a duplicate of 1 and the result is {3,
            // 1, 2}.
            ArrayList list = new ArrayList { 3, 1, 3, 1.0, 2 };
            NF.ClearArrayList(ref list);
            Assert.Equal(new ArrayList { 3, 1, 2 }, list);
            // Matching is numeric here too, so 2.0 is found against the stored integer 2.
            Assert.True(NF.IsInArrList(2.0, list));
            Assert.False(NF.IsInArrList(4, list));
        }

        [Fact]
        public void CVal_ReadsFirstRunOfDigits()
        {
            // Only the first run of digits is read: "AB12C34" gives 12, and a string without
            // digits gives 0.
            Assert.Equal(12, NF.CVal("AB12C34"));
            Assert.Equal(0, NF.CVal("ABC"));
        }

        [Fact]
        public void SortStringAndNumsic_SortsByTextThenNumber()
        {
            ArrayList names = new ArrayList { "B1", "A10", "A2" };
            // The list is sorted in place and returned. Letters are compared first, then the
            // digits as a number, so A2 comes before A10 and B1 comes last.
            Assert.Same(names, NF.SortStringAndNumsic(names));
            Assert.Equal(new ArrayList { "A2", "A10", "B1" }, names);
        }

        [Fact]
        public void Time2String_StampsNow()
        {
            // The fixed-width yyMMddHHmmss form makes string order follow time order, so the stamp
            // must lie between the values taken before and after the call.
            string before = DateTime.Now.ToString("yyMMddHHmmss");
            string stamp = NF.Time2String2();
            Assert.InRange(stamp, before, DateTime.Now.ToString("yyMMddHHmmss"));

            before = Regex.Replace(DateTime.Now.ToString(), "[ :/-]", "");
            stamp = NF.Time2String();
            // Two candidates allow for the clock ticking over between the reading and the call.
            Assert.Contains(stamp, new[] { before, Regex.Replace(DateTime.Now.ToString(), "[ :/-]", "") });
        }

        [Fact]
        public void P2PDistance_And_P2LineP()
        {
            // sqrt(3²+4²+12²) = sqrt(169) = 13.
            Assert.Equal(13.0, NF.P2PDistance(new double[] { 0, 0, 0 }, new double[] { 3, 4, 12 }));
            // Projecting (1,5,0) onto the line through the first two points gives the foot
            // (1,0,0).
            Assert.Equal(new double[] { 1, 0, 0 }, NF.P2LineP(new double[] { 0, 0, 0 }, new double[] { 2, 0, 0 }, new double[] { 1, 5, 0 }));
        }

        [Fact]
        public void GetFilePath_And_GetFileName()
        {
            Assert.Equal("/a", NF.GetFilePath("/a/b.txt"));
            Assert.Equal("b.txt", NF.GetFileName("/a/b.txt"));
            // The split happens at the last separator of either kind, so mixed slashes keep
            // everything before the final one.
            Assert.Equal(@"C:\a/b", NF.GetFilePath(@"C:\a/b\c.txt"));
            Assert.Equal("c.txt", NF.GetFileName(@"C:\a/b\c.txt"));
            // With no separator the folder part is empty.
            Assert.Equal("", NF.GetFilePath("b.txt"));
        }

        [Fact]
        public void TextFilesAndFolders()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(Path.Combine(dir, "sub"));
            try
            {
                Assert.True(NF.DirExist(dir));
                Assert.False(NF.DirExist(Path.Combine(dir, "none")));

                string file = Path.Combine(dir, "names.txt");
                NF.SaveTxtFile(file, new ArrayList { "A2", "甲" });
                NF.ReplaceStrInFile(file, "A2", "B3");
                // Replacing text in a missing file must not throw, and the file must not be
                // created.
                NF.ReplaceStrInFile(Path.Combine(dir, "none.txt"), "A2", "B3");
                ArrayList lines = null;
                NF.ReadTxtFile(file, ref lines);
                Assert.Equal(new ArrayList { "B3", "甲" }, lines);

                File.WriteAllBytes(Path.Combine(dir, "gbk.txt"), new byte[] { 0xD6, 0xD0, 0xCE, 0xC4 });
                // Code page 936 bytes must read back as the asserted string.
                Assert.Equal(new ArrayList { "中文" }, NF.ReadTxtFileCode936(Path.Combine(dir, "gbk.txt")));

                File.WriteAllText(Path.Combine(dir, "sub", "inner.txt"), "");
                ArrayList names = NF.GetFLoderFilesList(dir);
                names.Sort();
                // Only files directly in the folder are listed, so sub and inner.txt are absent.
                // The list is sorted first because the listing order is not fixed.
                Assert.Equal(new ArrayList { "gbk.txt", "names.txt" }, names);
                Assert.False(File.Exists(Path.Combine(dir, "none.txt")));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
