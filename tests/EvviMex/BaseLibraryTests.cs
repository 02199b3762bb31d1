/*
 * Checks the base library one area at a time: value conversions, registry access, variable
 * collections saved to XML, INI files, date tools, password coding, help-file lookup, app
 * settings, licence keys, file logging and SQL building. Each test that writes files puts them in
 * a fresh folder from TempDir, so tests never share files. Tests that write registry keys belong
 * to the "Registry" collection, so they run one after another. Most of them clear their keys
 * before writing, so values left by an earlier run do not change the results.
 */
using System;
using System.Collections.Generic;
using System.IO;
using EvviMex;
using EvviMex.Base.Tools;
using EvviMex.Collections;
using EvviMex.DB;
using EvviMex.Log;
using EvviMex.LZ;
using Xunit;

namespace Enterprise.Tests.EvviMex
{
    /// <summary>
    /// Tests in this collection run one after another and not alongside other collections, because
    /// they read and write the same registry keys.
    /// </summary>
    [CollectionDefinition("Registry", DisableParallelization = true)]
    public class RegistryCollection
    {
    }

    /// <summary>
    /// The rules of the base library that the programs rest on.
    /// </summary>
    [Collection("Registry")]
    public class BaseLibraryTests
    {
        private static string TempDir()
        {
            // A GUID names a new folder under the system temp folder on each call, so files from
            // different tests and runs never collide; nothing deletes it afterwards.
            string dir = Path.Combine(Path.GetTempPath(), "evvimex-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void ConversionsFallBackToTheDefaultAndConvertBases()
        {
            Assert.True(StringTools.IsBool("true"));
            Assert.False(StringTools.IsBool("vielleicht"));
            // ToInt returns the supplied default when the text does not parse as a number.
            Assert.Equal(7, DVConvert.ToInt("x", 7));
            Assert.Equal(1, DVConvert.ToInt(true));
            // 1295 = 35 * 36 + 35, and 35 is the digit Z in base 36, so the result is two Zs.
            Assert.Equal("ZZ", DVConvert.ConvertDezToAny(1295, 36));
            // In base 16, ff is 15 * 16 + 15 = 255, and lower-case digits are accepted.
            Assert.Equal(255, DVConvert.ConvertAnyToDez("ff", 16));
            // The expected value puts red in the low byte and green in the next byte (128 * 256 =
            // 0x8000); blue 0 adds nothing.
            Assert.Equal(0x0000FF + 0x008000, DVConvert.RGB(255, 128, 0));
            // The round trip uses a leap day with seconds, so the CH string must keep every part
            // of the date and time down to the second.
            var date = new DateTime(2024, 2, 29, 13, 5, 9);
            Assert.Equal(date, DVConvert.ToDateTimeCH(DVConvert.ToDateTimeCHString(date), DateTime.MinValue));
        }

        [Fact]
        public void RegistryMatchesValueNamesWithoutRegardToCase()
        {
            const string path = @"HKCU\Software\EvviMex\Tests\Registry";
            // The test starts from an empty key, so values from an earlier run cannot change the
            // count checked below.
            DVRegistry.DeletePath(path);
            Assert.True(DVRegistry.WriteValue(path, "OPEN", "first"));
            // OPEN and Open must name the same value: a read with a third casing returns the last
            // write, and the key holds exactly one value.
            Assert.True(DVRegistry.WriteValue(path, "Open", "second"));
            Assert.Equal("second", DVRegistry.ReadStringValue(path, "open"));
            Assert.Single(DVRegistry.ReadKeyValues(path));
            Assert.True(DVRegistry.DeleteValue(path, "open"));
            // After the delete, the read falls back to the given default.
            Assert.Equal("none", DVRegistry.ReadStringValue(path, "OPEN", "none"));
            // A key that does not exist also gives the default rather than an error.
            Assert.Equal(0, DVRegistry.ReadValue(@"HKCU\Software\EvviMex\Tests\Missing", "Count", 0));
        }

        [Fact]
        public void VariableCollectionSavesLoadsMergesAndStacks()
        {
            string file = Path.Combine(TempDir(), "vars.xml");
            var vc = new VariableCollection(false);
            vc.SetVariable("Name", "Muster");
            vc.SetVariable("Count", 3);
            // Lookup ignores case, so NAME finds the value that was set as Name.
            Assert.Equal("Muster", vc.GetVariable<string>("NAME"));
            vc.SaveToXML(file, true);

            var loaded = new VariableCollection(false);
            loaded.SetVariable("Local", true);
            // Local was set before the load and is still true afterwards, so loading adds to the
            // collection rather than replacing it.
            loaded.LoadFromXML(file, true);
            Assert.Equal(3, loaded.GetVariable<int>("count"));
            Assert.True(loaded.GetVariable<bool>("Local"));
            // A name that is not present returns the given default, 5.
            Assert.Equal(5, loaded.GetVariable("Missing", 5));

            var other = new VariableCollection();
            other.SetVariable("Name", "Neu");
            other.SetVariable("Extra", 1);
            // Merge with true takes over the values of names already present (Name becomes Neu)
            // but does not add names found only in the other collection (Extra).
            loaded.Merge(other, true);
            Assert.Equal("Neu", loaded["name"]);
            Assert.False(loaded.Contains("Extra"));

            // Pop undoes the changes made since Push, so the value set before the push is seen
            // again.
            var stack = new VariableStack(loaded);
            stack.Push();
            stack.SetVariable("Name", "Temp");
            stack.Pop();
            Assert.Equal("Neu", stack.GetVariable<string>("Name"));
        }

        [Fact]
        public void IniFileWritesAndReadsBackValues()
        {
            string file = Path.Combine(TempDir(), "settings.ini");
            var ini = new IniFile(file);
            ini.WriteValue("Common", "Name", "Planer");
            ini.WriteValue("Common", "Count", 12);
            ini.WriteValue("Common", "Start", new DateTime(2025, 1, 6));
            // Save writes the file; the new instance below reads from disk, which shows the values
            // were stored and not only held in memory.
            Assert.True(ini.Save());

            var reread = new IniFile(file);
            Assert.Equal("Planer", reread.ReadValue("Common", "Name", ""));
            Assert.Equal(12, reread.ReadIntValue("Common", "Count", 0));
            // A DateTime that is written and read back must compare equal.
            Assert.Equal(new DateTime(2025, 1, 6), reread.ReadDateTimeValue("Common", "Start", DateTime.MinValue));
            // A key that is missing from the file returns the default, -1.
            Assert.Equal(-1, reread.ReadIntValue("Common", "Missing", -1));
        }

        [Fact]
        public void DateToolsKnowsEasterSwissHolidaysAndCalendarWeeks()
        {
            Assert.Equal(new DateTime(2024, 3, 31), DateTools.OsterSonntag(2024));
            Assert.Equal(new DateTime(2025, 4, 20), DateTools.OsterSonntag(2025));
            Assert.True(DateTools.IsOfficialSwissHoliday(new DateTime(2024, 5, 9)));   // Auffahrt
            // The day after Auffahrt is an ordinary Friday and not a holiday.
            Assert.False(DateTools.IsOfficialSwissHoliday(new DateTime(2024, 5, 10)));
            // 2 January 2025 is a Thursday, so under the ISO week rule its week, starting Monday
            // 30 December 2024, is week 1.
            Assert.Equal(new DateTime(2024, 12, 30), DateTools.JahrKWToStartDate(2025, 1));
        }

        [Fact]
        public void PasswordDecodesWhatItCoded()
        {
            var pw = new PasswordClass();
            string coded = pw.CodePW("geheim");
            // The coded text must differ from the plain text, and decoding must restore it
            // exactly.
            Assert.NotEqual("geheim", coded);
            Assert.Equal("geheim", pw.DecodePW(coded));
        }

        [Fact]
        public void HelpFileOfARootedPathIsLookedUpBesideIt()
        {
            string dir = TempDir();
            File.WriteAllText(Path.Combine(dir, "hilfe_de.txt"), "x");
            // Only hilfe_de.txt exists; asking for hilfe.txt in language de must find the language
            // file in the same folder as the rooted path.
            string found = DVFile.GetHelpFile(Path.Combine(dir, "hilfe.txt"), "de");
            Assert.EndsWith("hilfe_de.txt", found);
            Assert.True(File.Exists(found));
        }

        [Fact]
        public void AppSettingsTakeTheNewerMasterAndKeepLocalValues()
        {
            string master = TempDir(), local = TempDir();
            var masterVc = new VariableCollection(false);
            masterVc.SetVariable("Company", "EvviMex");
            masterVc.SaveToXML(Path.Combine(master, "settings.xml"), true);
            // The master file is dated an hour ahead so that it counts as newer than the local
            // copy.
            File.SetLastWriteTime(Path.Combine(master, "settings.xml"), DateTime.Now.AddHours(1));

            var settings = MyDVAppSettings.Instance;
            // Instance is shared by the whole process, so the test clears its values and sets
            // every path before saving.
            settings.VC.Clear();
            settings.FileName = "settings.xml";
            settings.MasterPath = master;
            settings.LocalPath = local;
            settings.SuperUser = true;
            // After Save and Read, the test expects Company from the newer master, SuperUser still
            // true, and a settings file in the local folder.
            settings.Save();
            settings.Read(false, "1.2.3.4");

            Assert.Equal("EvviMex", settings.VC.GetVariable<string>("Company"));
            Assert.True(settings.SuperUser);
            Assert.True(File.Exists(Path.Combine(local, "settings.xml")));
        }

        [Fact]
        public void MasterPathIsFoundInTheWow6432NodeKey()
        {
            // Both plain keys are removed, so only the WOW6432Node key under HKLM holds the value.
            DVRegistry.DeletePath(@"HKCU\Software\EvviMex\Tests\App");
            DVRegistry.DeletePath(@"HKLM\Software\EvviMex\Tests\App");
            DVRegistry.WriteValue(@"HKLM\Software\WOW6432Node\EvviMex\Tests\App", "SettingsMasterPath", "/srv/master");
            // The lookup gets the path below Software and must find the value in the WOW6432Node
            // key instead of returning the default.
            Assert.Equal("/srv/master", MyDVAppSettings.Instance.GetMasterPathFromRegistry(@"\EvviMex\Tests\App", "default"));
            // The key is removed afterwards so later tests do not find it.
            DVRegistry.DeletePath(@"HKLM\Software\WOW6432Node\EvviMex\Tests\App");
        }

        [Fact]
        public void LicenceKeysThatDoNotDecodeAreRefused()
        {
            var lz = new DVLZ3();
            // The dummy key does not decode, so decoding fails and the status must not be Full.
            lz.Info.key = DVLZ3Skeleton.DummyKey;
            Assert.False(lz.DecodeLZKey());
            Assert.NotEqual(LZStatus.Full, lz.Info.LZStatus);
            // A ten-day trial that starts on 1 January 2025 expires ten days later, on 11 January.
            Assert.Equal(new DateTime(2025, 1, 11), lz.GetExpireDate(ETrialDays.Trial10Day, new DateTime(2025, 1, 1)));
        }

        [Fact]
        public void FileLogWritesEntriesOfItsLevelAndAbove()
        {
            string file = Path.Combine(TempDir(), "log.log");
            const string path = @"HKCU\Software\EvviMex\Tests\LogApp";
            // The log reads its file name and level from the Log subkey of the path it is given.
            DVRegistry.WriteValue(path + @"\Log", "Filename", file);
            DVRegistry.WriteValue(path + @"\Log", "Level", "Info");
            var log = new FileLog();
            log.ReadSettingsFromRegistry(path);
            // Debug is below the Info level, so this entry is dropped while the info and error
            // entries are written.
            log.WriteLogEntry("hidden", LogEntryType.Debug);
            log.WriteInfo("shown");
            log.WriteError("failed");
            log.close();
            string text = File.ReadAllText(file);
            Assert.DoesNotContain("hidden", text);
            Assert.Contains("shown", text);
            Assert.Contains("failed", text);
        }

        [Fact]
        public void SqlBuilderTurnsFiltersIntoWhereClauses()
        {
            // With SQL Server as the database type, names are bracketed, as the expected [Name]
            // and [Staff] show.
            var sb = new DBSqlBuilder { TableName = "Staff", DatabaseType = DBType.SQLServer };
            sb.Fields = new List<string> { "Name", "Age" };
            // Filters pair with Fields by position: Mu* on Name becomes LIKE 'Mu%', with * turned
            // into the SQL wildcard, and >30 applies to Age.
            sb.Filters = new List<string> { "Mu*", ">30" };
            string sql = sb.BuildFullSQL();
            Assert.Contains("FROM", sql);
            Assert.Contains("LIKE 'Mu%'", sql);
            Assert.Contains(">30", sql);
            // a value after an operator is quoted, a table alone selects everything
            sb.Filters = new List<string> { "=Muster", "" };
            Assert.Contains("([Name]= 'Muster')", sb.BuildFullSQL());
            Assert.Equal("SELECT *  FROM [Staff]", new DBSqlBuilder { TableName = "Staff" }.BuildFullSQL());
            // a number filter with a part that is no number is dropped, not half written
            var schema = new System.Data.DataTable("Staff");
            schema.Columns.Add(DBTools.ColName_ColumnName);
            schema.Columns.Add(DBTools.ColName_FilterValue);
            schema.Columns.Add(DBTools.ColName_SimpleDataType, typeof(int));
            // The second part, 3o, ends in the letter o and so is no number; with this schema set,
            // the test expects no WHERE at all.
            schema.Rows.Add("Age", ">20 AND <3o", (int)SimpleDataType.dataInt);
            sb.SchemaDataTable = schema;
            Assert.DoesNotContain("WHERE", sb.BuildFullSQL());
        }
    }
}
