/*
 * Static helpers that share no state: each method works only on its arguments, the local-machine
 * registry, the clock or the file system. The two lookup methods share one table of key paths,
 * keyed by a year in one and by a name string in the other. Several helpers come in pairs:
 * ClearArrayList calls IsInArrList for each item, and SortStringAndNumsic uses FenJieXian to split
 * each item before its two sorting passes. Methods that return short return 0 whenever they
 * finish, and those with ref parameters replace the caller's reference.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using static Microsoft.VisualBasic.Strings;
using static Microsoft.VisualBasic.Conversion;
using static Microsoft.VisualBasic.DateAndTime;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace PrinoTra
{
    public class NF
    {
		/// <summary>
		/// Picks a key path by the year V, opens it under the local-machine hive and returns its
		/// Location value as a string. It returns "" when the year has no entry, the key is absent
		/// or any step throws.
		/// </summary>
		public static string GetAutoCAD_SetupPath(short V)
		{
			string result;
			try
			{
				Microsoft.Win32.RegistryKey localMachine = PrinoTra.My.MyProject.Computer.Registry.LocalMachine;
				Microsoft.Win32.RegistryKey registryKey;
				// Years outside 2006 to 2016 leave name null, and the result is then "" whether
				// the open call throws or returns null.
				string name = null;
				switch (V)
				{
				case 2006:
					name = "SOFTWARE\\Autodesk\\AutoCAD\\R16.2\\ACAD-4001:804\\";
					break;
				case 2007:
					name = "SOFTWARE\\Autodesk\\AutoCAD\\R17.0\\ACAD-5001:804\\";
					break;
				case 2008:
					name = "SOFTWARE\\Autodesk\\AutoCAD\\R17.1\\ACAD-6001:804\\";
					break;
				case 2009:
					name = "SOFTWARE\\Autodesk\\AutoCAD\\R17.2\\ACAD-7001:804\\";
					break;
				case 2010:
					name = "SOFTWARE\\Autodesk\\AutoCAD\\R18.0\\ACAD-8001:804\\";
					break;
				case 2011:
					name = "SOFTWARE\\Autodesk\\AutoCAD\\R18.1\\ACAD-9001:804\\";
					break;
				case 2012:
					name = "SOFTWARE\\Autodesk\\AutoCAD\\R18.2\\ACAD-A001:804\\";
					break;
				case 2013:
					name = "SOFTWARE\\Autodesk\\AutoCAD\\R19.0\\ACAD-B001:804\\";
					break;
				case 2014:
					name = "SOFTWARE\\Autodesk\\AutoCAD\\R19.1\\ACAD-D001:804\\";
					break;
				case 2015:
					name = "SOFTWARE\\Autodesk\\AutoCAD\\R20.0\\ACAD-E001:804\\";
					break;
				case 2016:
					name = "SOFTWARE\\Autodesk\\AutoCAD\\R20.1\\ACAD-F001:804\\";
					break;
				}
				// The key is opened read-only (false) because only one value is read.
				registryKey = localMachine.OpenSubKey(name, false);
				if (registryKey != null)
				{
					// A missing Location value gives null here, so ToString throws and the catch
					// turns that into "".
					result = registryKey.GetValue("Location").ToString();
					registryKey.Close();
				}
				else
				{
					result = "";
				}
			}
			catch (Exception ex)
			{
				// The exception is recorded in the Visual Basic Err state and cleared again, so
				// the caller sees the failure only as an empty result.
				ProjectData.SetProjectError(ex);
				result = "";
				ProjectData.ClearProjectError();
			}
			return result;
		}

		/// <summary>
		/// Maps "AutoCAD" plus a year to the same key path GetAutoCAD_SetupPath uses for that year,
		/// without touching the registry. The comparison is case-sensitive, so any other name,
		/// including "autocad2010", yields null rather than "".
		/// </summary>
		public static string GetAutoCAD_RegistryPath(string CAD)
		{
			string result = null;
			string cadName = CAD;
			if (Operators.CompareString(cadName, "AutoCAD2006", false) == 0)
			{
				result = "SOFTWARE\\Autodesk\\AutoCAD\\R16.2\\ACAD-4001:804\\";
			}
			else if (Operators.CompareString(cadName, "AutoCAD2007", false) == 0)
			{
				result = "SOFTWARE\\Autodesk\\AutoCAD\\R17.0\\ACAD-5001:804\\";
			}
			else if (Operators.CompareString(cadName, "AutoCAD2008", false) == 0)
			{
				result = "SOFTWARE\\Autodesk\\AutoCAD\\R17.1\\ACAD-6001:804\\";
			}
			else if (Operators.CompareString(cadName, "AutoCAD2009", false) == 0)
			{
				result = "SOFTWARE\\Autodesk\\AutoCAD\\R17.2\\ACAD-7001:804\\";
			}
			else if (Operators.CompareString(cadName, "AutoCAD2010", false) == 0)
			{
				result = "SOFTWARE\\Autodesk\\AutoCAD\\R18.0\\ACAD-8001:804\\";
			}
			else if (Operators.CompareString(cadName, "AutoCAD2011", false) == 0)
			{
				result = "SOFTWARE\\Autodesk\\AutoCAD\\R18.1\\ACAD-9001:804\\";
			}
			else if (Operators.CompareString(cadName, "AutoCAD2012", false) == 0)
			{
				result = "SOFTWARE\\Autodesk\\AutoCAD\\R18.2\\ACAD-A001:804\\";
			}
			else if (Operators.CompareString(cadName, "AutoCAD2013", false) == 0)
			{
				result = "SOFTWARE\\Autodesk\\AutoCAD\\R19.0\\ACAD-B001:804\\";
			}
			else if (Operators.CompareString(cadName, "AutoCAD2014", false) == 0)
			{
				result = "SOFTWARE\\Autodesk\\AutoCAD\\R19.1\\ACAD-D001:804\\";
			}
			else if (Operators.CompareString(cadName, "AutoCAD2015", false) == 0)
			{
				result = "SOFTWARE\\Autodesk\\AutoCAD\\R20.0\\ACAD-E001:804\\";
			}
			else if (Operators.CompareString(cadName, "AutoCAD2016", false) == 0)
			{
				result = "SOFTWARE\\Autodesk\\AutoCAD\\R20.1\\ACAD-F001:804\\";
			}
			return result;
		}

        /// <summary>
        /// Splits S on the one-character separator div into Arr, dropping empty fields and leading
        /// spaces, e.g. "  a  b" with div "" gives {"a", "b"}. At each separator it cuts the field
        /// off, keeps the trimmed rest and restarts at i = 1, so S shrinks until it is empty.
        /// </summary>
        public static void Str2Arr(string S, ref string[] Arr, [Optional] [DefaultParameterValue("")] ref string div)
        {
            short count = 0;
            short length;
            short i = 1;
            // An empty div means a space, and because div is by ref the caller's variable becomes
            // " " too.
            if (Operators.CompareString(div, "", false) == 0)
            {
                div = " ";
            }
            // Appending div makes the last field end in a separator so that it is emitted, and
            // LTrim drops leading spaces before the scan.
            S = LTrim(S + div);
            // Lengths are held in short, so a string longer than 32767 characters makes this
            // checked cast throw OverflowException.
            length = checked((short)Len(S));
            Arr = new string[0];
            while (i <= length)
            {
                if (Operators.CompareString(Mid(S, i, 1), div, false) == 0)
                {
                    // A separator at i = 1 means an empty field, such as the second comma in
                    // "a,,b", so only the separator is cut off.
                    if (i > 1)
                    {
                        Arr = (string[])Utils.CopyArray(Arr, new string[checked(count + 1)]);
                        Arr[count] = Left(S, i - 1);
                        count = checked((short)(count + 1));
                    }
                    // Keeps the text after the separator; e.g. "a  b " cut at i = 2 leaves " b ",
                    // which is trimmed to "b ".
                    S = LTrim(Right(S, length - i));
                    length = checked((short)Len(S));
                    i = 1;
                }
                else
                {
                    i = checked((short)(i + 1));
                }
            }
        }

        /// <summary>
        /// Counts the characters of S that equal InStr, e.g. "a,b,c" with "," gives 2. Each test
        /// compares one character with all of InStr, so only a one-character InStr can match.
        /// </summary>
        public static int InStr_N(string S, string InStr)
        {
            int length = Len(S);
            int i = 1;
            int count = 0;

            while (i <= length)
            {
                if (Operators.CompareString(Mid(S, i, 1), InStr, false) == 0)
                {
                    count = checked(count + 1);
                }
                i = checked(i + 1);
            }
            return count;
        }

        /// <summary>
        /// Replaces the caller's ArrList with a new list holding the first occurrence of each item
        /// in its original order, e.g. {3, 1, 3, 2, 1} becomes {3, 1, 2}, and leaves the old list
        /// object unchanged. Each item is checked against every kept item, so the work grows with
        /// the square of the count.
        /// </summary>
        public static short ClearArrayList(ref ArrayList ArrList)
        {
            ArrayList distinctList = new ArrayList();
            long last = checked(ArrList.Count - 1);
            for (long i = 0; i <= last; i = checked(i + 1))
            {
                if (!IsInArrList(RuntimeHelpers.GetObjectValue(ArrList[checked((int)i)]), distinctList))
                {
                    distinctList.Add(RuntimeHelpers.GetObjectValue(ArrList[checked((int)i)]));
                }
            }
            ArrList = distinctList;
            return 0;
        }

        /// <summary>
        /// Linear search using Visual Basic object equality with case-sensitive string comparison;
        /// it returns true on the first match and false for an empty list.
        /// </summary>
        public static bool IsInArrList(object S, ArrayList ArrList)
        {
            IEnumerator enumerator = null;
            try
            {
                enumerator = ArrList.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    object item = RuntimeHelpers.GetObjectValue(enumerator.Current);
                    if (Operators.ConditionalCompareObjectEqual(item, S, false))
                    {
                        return true;
                    }
                }
            }
            finally
            {
                // The finally block runs on the early return too, and it disposes the enumerator
                // only when the enumerator implements IDisposable.
                if (enumerator is IDisposable)
                {
                    (enumerator as IDisposable).Dispose();
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the first run of digits in S as an int, ignoring signs and decimal points, so
        /// "ab-3.5x" gives 3 and "x12y34" gives 12. A string with no digit gives 0, because Val of
        /// "" is 0.
        /// </summary>
        public static int CVal(string S)
        {
            int result;
            short length = checked((short)S.Length);
            string digits = "";
            bool found = false;
            checked
            {
                short i;
                for (i = 0; i <= (short)(length - 1); i += 1)
                {
                    string character = S.Substring(i, 1);
                    // 48 to 57 are the character codes of '0' to '9'.
                    if (Strings.Asc(character) >= 48 & Strings.Asc(character) <= 57)
                    {
                        digits += character;
                        found = true;
                    }
                    else if (found)
                    {
                        // Stops at the first non-digit after digits have begun, so any later digit
                        // run is ignored.
                        break;
                    }
                }
                // A digit run larger than int.MaxValue makes this checked conversion throw
                // OverflowException.
                result = (int)Math.Round(Conversion.Val(digits));
            }
            return result;
        }

        /// <summary>
        /// Sorts A in place and returns the same list. FenJieXian splits each item into a text
        /// prefix and a numeric suffix; items are ordered by prefix, then by Val of the suffix
        /// within equal prefixes. E.g. {"B10", "A2", "B9"} becomes {"A2", "B9", "B10"}, whereas
        /// plain string order would put "B10" first.
        /// </summary>
        public static ArrayList SortStringAndNumsic(ArrayList A)
        {
            ArrayList list = A;
            ArrayList prefixes = new ArrayList();
            ArrayList suffixes = new ArrayList();
            checked
            {
                long i;
                for (i = 0; i <= A.Count - 1; i += 1)
                {
                    // An item with no numeric character, or one that starts with a numeric
                    // character, gets split 0: an empty prefix and the whole string as its suffix.
                    short split = FenJieXian(Conversions.ToString(list[(int)i]));
                    prefixes.Add(list[(int)i].ToString().Substring(0, split));
                    suffixes.Add(list[(int)i].ToString().Substring(split));
                }
                long lastOuter = list.Count - 2;
                // First pass: an exchange sort on prefixes that swaps the three parallel lists
                // together, so their indexes stay aligned.
                for (i = 0; i <= lastOuter; i += 1L)
                {
                    short lastInner = (short)(list.Count - 1);
                    for (short j = (short)(i + 1L); j <= lastInner; j = (short)(j + 1))
                    {
                        if (Operators.ConditionalCompareObjectGreater(prefixes[(int)i], prefixes[j], false))
                        {
                            string temp = Conversions.ToString(prefixes[(int)i]);
                            prefixes[(int)i] = RuntimeHelpers.GetObjectValue(prefixes[j]);
                            prefixes[j] = temp;
                            temp = Conversions.ToString(suffixes[(int)i]);
                            suffixes[(int)i] = RuntimeHelpers.GetObjectValue(suffixes[j]);
                            suffixes[j] = temp;
                            // The item moved to position j is stored as its string form.
                            temp = Conversions.ToString(list[(int)i]);
                            list[(int)i] = RuntimeHelpers.GetObjectValue(list[j]);
                            list[j] = temp;
                        }
                    }
                }
                lastOuter = list.Count - 2;
                // Second pass: it swaps only pairs whose prefixes are equal, and this relies on
                // the first pass having made equal prefixes contiguous. In the example, the first
                // pass leaves A2, B10, B9, and Val("10") > Val("9") swaps the last two.
                for (i = 0; i <= lastOuter; i += 1L)
                {
                    short lastInner = (short)(list.Count - 1);
                    for (short j = (short)(i + 1L); j <= lastInner; j = (short)(j + 1))
                    {
                        // AndObject evaluates both conditions. Val reads a suffix's leading
                        // number, so "9a" counts as 9.
                        if (Conversions.ToBoolean(Operators.AndObject(Conversion.Val(suffixes[(int)i].ToString()) > Conversion.Val(suffixes[j].ToString()), Operators.CompareObjectEqual(prefixes[(int)i], prefixes[j], false))))
                        {
                            string temp = Conversions.ToString(suffixes[(int)i]);
                            suffixes[(int)i] = RuntimeHelpers.GetObjectValue(suffixes[j]);
                            suffixes[j] = temp;
                            temp = Conversions.ToString(prefixes[(int)i]);
                            prefixes[(int)i] = RuntimeHelpers.GetObjectValue(prefixes[j]);
                            prefixes[j] = temp;
                            temp = Conversions.ToString(list[(int)i]);
                            list[(int)i] = RuntimeHelpers.GetObjectValue(list[j]);
                            list[j] = temp;
                        }
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Returns the 0-based index of the first character that Visual Basic's IsNumeric accepts,
        /// e.g. "AB12" gives 2. It also returns 0 when there is no such character, so "AB" and "12"
        /// both give 0.
        /// </summary>
        public static short FenJieXian(string S)
        {
            checked
            {
                short last = (short)(S.Length - 1);
                for (short i = 0; i <= last; i = (short)(i + 1))
                {
                    if (Versioned.IsNumeric(S.Substring(i, 1)))
                    {
                        return i;
                    }
                }
                return 0;
            }
        }

        /// <summary>
        /// Takes Now in the current culture's text form and deletes spaces, '-', ':' and '/'.
        /// Fields are not zero-padded, so "2015/3/7 9:05:01" becomes "20153790501", and the length
        /// varies with the date and the culture.
        /// </summary>
        public static string Time2String()
        {
            string result = Now.ToString();
            result = Replace(result, " ", "", 1, -1, CompareMethod.Binary);
            result = Replace(result, "-", "", 1, -1, CompareMethod.Binary);
            result = Replace(result, ":", "", 1, -1, CompareMethod.Binary);
            result = Replace(result, "/", "", 1, -1, CompareMethod.Binary);
            return result;
        }

        /// <summary>
        /// Builds a fixed yyMMddHHmmss stamp, e.g. 2015-03-07 09:05:01 gives "150307090501". Now is
        /// read once, so all fields come from the same moment.
        /// </summary>
        public static string Time2String2()
        {
            DateTime now = DateTime.Now;
            // Substring(2, 2) keeps the last two digits of a four-digit year.
            string result = now.Year.ToString().Substring(2, 2);
            result += string.Format("{0:00}", now.Month);
            result += string.Format("{0:00}", now.Day);
            result += string.Format("{0:00}", now.Hour);
            result += string.Format("{0:00}", now.Minute);
            return result + string.Format("{0:00}", now.Second);
        }

        public static double P2PDistance(object SP, object EP)
        {
            double dx = Conversions.ToDouble(Operators.SubtractObject(NewLateBinding.LateIndexGet(SP, new object[]
            {
                0
            }, null), NewLateBinding.LateIndexGet(EP, new object[]
            {
                0
            }, null)));
            double dy = Conversions.ToDouble(Operators.SubtractObject(NewLateBinding.LateIndexGet(SP, new object[]
            {
                1
            }, null), NewLateBinding.LateIndexGet(EP, new object[]
            {
                1
            }, null)));
            double dz = Conversions.ToDouble(Operators.SubtractObject(NewLateBinding.LateIndexGet(SP, new object[]
            {
                2
            }, null), NewLateBinding.LateIndexGet(EP, new object[]
            {
                2
            }, null)));
            // Squaring the inner square root just gives back dx² + dy², so (0,0,0) to (3,4,12)
            // gives sqrt(25 + 144) = 13.
            return Math.Sqrt(Math.Pow(Math.Sqrt(Math.Pow(dx, 2.0) + Math.Pow(dy, 2.0)), 2.0) + Math.Pow(dz, 2.0));
        }

        /// <summary>
        /// Returns, boxed as object, a double[3] holding the foot of the perpendicular from P3 to
        /// the infinite line through P1 and P2. The foot can lie outside the segment between them.
        /// </summary>
        public static object P2LineP(double[] P1, double[] P2, double[] P3)
        {
            double[] vectors = new double[6];
            vectors[0] = P2[0] - P1[0];
            vectors[1] = P2[1] - P1[1];
            vectors[2] = P2[2] - P1[2];
            vectors[3] = P2[0] - P3[0];
            vectors[4] = P2[1] - P3[1];
            vectors[5] = P2[2] - P3[2];
            // With d = P2 − P1 and w = P2 − P3, factor is −(d·w)/|d|², the t that minimises |P2 +
            // t·d − P3|. E.g. P1 (0,0,0), P2 (2,0,0), P3 (1,5,0) give d·w = 2, |d|² = 4, factor
            // −0.5 and foot (1,0,0). If P1 equals P2, the division is 0/0 and every coordinate is
            // NaN.
            double factor = -(vectors[0] * vectors[3] + vectors[1] * vectors[4] + vectors[2] * vectors[5]) / (Math.Pow(vectors[0], 2.0) + Math.Pow(vectors[1], 2.0) + Math.Pow(vectors[2], 2.0));
            double[] foot = new double[]
            {
                vectors[0] * factor + P2[0],
                vectors[1] * factor + P2[1],
                vectors[2] * factor + P2[2]
            };
            return foot;
        }

        /// <summary>
        /// Returns the folder part without the trailing separator, e.g. "C:\a\b.txt" gives "C:\a",
        /// and "" for a name without a folder.
        /// </summary>
        public static string GetFilePath(string FileName)
        {
            short position = checked((short)Strings.InStrRev(FileName, "/", -1, CompareMethod.Binary));
            // The later of the last "/" and the last "\" ends the folder part.
            position = Math.Max(position, checked((short)Strings.InStrRev(FileName, "\\", -1, CompareMethod.Binary)));
            // InStrRev is 1-based, so position − 1 is the length before the separator. The Max
            // with 0 covers both no separator (0) and a leading one (1), e.g. "\x" gives "".
            return FileName.Substring(0, Math.Max(position - 1, 0));
        }

        /// <summary>
        /// Returns the text after the last "/" or "\", e.g. "C:\a\b.txt" gives "b.txt". Because
        /// position is 1-based, Substring(position) starts just after the separator, and a name
        /// with no separator comes back whole.
        /// </summary>
        public static string GetFileName(string FileName)
        {
            short position = checked((short)Strings.InStrRev(FileName, "/", -1, CompareMethod.Binary));
            position = Math.Max(position, checked((short)Strings.InStrRev(FileName, "\\", -1, CompareMethod.Binary)));
            return FileName.Substring(position);
        }

        public static bool DirExist(string Str_Path)
        {
            return System.IO.Directory.Exists(Str_Path);
        }

        /// <summary>
        /// Overwrites FilePath, since append is false, writing one line per item in each item's
        /// string form.
        /// </summary>
        public static short SaveTxtFile(string FilePath, ArrayList TxtList)
        {
            System.IO.StreamWriter streamWriter = Microsoft.VisualBasic.FileIO.FileSystem.OpenTextFileWriter(FilePath, false);
            checked
            {
                for (long i = 0; i <= TxtList.Count - 1; i += 1L)
                {
                    streamWriter.WriteLine(RuntimeHelpers.GetObjectValue(TxtList[(int)i]));
                }
            }
            streamWriter.Close();
            return 0;
        }

        /// <summary>
        /// Reads every line of FileName into a new list and replaces the caller's TxtArray with it.
        /// The StreamReader takes the encoding from a byte-order mark and otherwise reads UTF-8.
        /// </summary>
        public static short ReadTxtFile(string FileName, ref ArrayList TxtArray)
        {
            System.IO.StreamReader streamReader = new System.IO.StreamReader(FileName);
            string line = "";
            ArrayList arrayList = new ArrayList();
            do
            {
                // ReadLine returns null only at end of file, which ends the loop; empty lines are
                // kept as "".
                line = streamReader.ReadLine();
                if (line != null)
                {
                    arrayList.Add(line);
                }
            }
            while (line != null);
            streamReader.Close();
            TxtArray = arrayList;
            return 0;
        }

        /// <summary>
        /// Reads lines the same way as ReadTxtFile, but decodes with code page 936 and returns the
        /// list instead of filling a ref argument.
        /// </summary>
        public static ArrayList ReadTxtFileCode936(string FileName)
        {
            System.IO.StreamReader streamReader = new System.IO.StreamReader(FileName, System.Text.Encoding.GetEncoding(936));
            string line = "";
            ArrayList arrayList = new ArrayList();
            do
            {
                line = streamReader.ReadLine();
                if (line != null)
                {
                    arrayList.Add(line);
                }
            }
            while (line != null);
            streamReader.Close();
            return arrayList;
        }

        /// <summary>
        /// Replaces every occurrence of Str1 with Str2 across the whole file, comparing
        /// case-sensitively. A missing file is left alone, and the result is 0 either way.
        /// </summary>
        public static short ReplaceStrInFile(string FileName, string Str1, string Str2)
        {
            if (System.IO.File.Exists(FileName))
            {
                string content = System.IO.File.ReadAllText(FileName);
                content = Replace(content, Str1, Str2, 1, -1, CompareMethod.Binary);
                System.IO.File.WriteAllText(FileName, content);
            }
            return 0;
        }

        /// <summary>
        /// Returns only the names, without folder, of the files directly in FloderPath; subfolders
        /// and their contents are not listed.
        /// </summary>
        public static ArrayList GetFLoderFilesList(string FloderPath)
        {
            ArrayList arrayList = new ArrayList();
            // Appends a trailing "\" when the last character is not already one.
            FloderPath = Conversions.ToString(Interaction.IIf(Operators.CompareString(Mid(FloderPath, FloderPath.Length, 1), "\\", false) == 0, FloderPath, FloderPath + "\\"));
            System.IO.DirectoryInfo directoryInfo = new System.IO.DirectoryInfo(FloderPath);
            System.IO.FileInfo[] files = directoryInfo.GetFiles();
            checked
            {
                for (int i = 0; i < files.Length; i++)
                {
                    System.IO.FileInfo file = files[i];
                    arrayList.Add(file.Name);
                }
                return arrayList;
            }
        }
    }
}
