/*
 * Checks IniFile's reading and writing against small .ini texts, each written to its own temp file
 * whose name is a new GUID. The Ini helper writes the text before opening it, and xUnit calls
 * Dispose after each test to delete that file. Reads must cut inline '#' comments, trim, fall back
 * to the default for missing or empty values, and take a comma as the decimal point.
 */
using System;
using System.IO;
using Fallout4ConfigTool.Ini;
using Xunit;

namespace Fallout4ConfigTool.Tests
{
    public class IniFileTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so every test gets its own path.
        /// </summary>
        private readonly string _path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".ini");

        public void Dispose()
        {
            File.Delete(_path);
        }

        private IniFile Ini(string text)
        {
            File.WriteAllText(_path, text);
            return new IniFile(_path);
        }

        [Fact]
        public void GetString_CutsTheCommentAndTrims_AndGivesTheDefaultForMissingOrEmptyValues()
        {
            // The read must drop the '# temporal' tail and the spaces to give "TAA"; sEmpty, with
            // nothing after '=', counts as missing.
            var ini = Ini("[Display]\r\nsAntiAliasing = TAA # temporal\r\nsEmpty=\r\n");

            Assert.Equal("TAA", ini.GetString("Display", "sAntiAliasing", "none"));
            Assert.Equal("none", ini.GetString("Display", "sEmpty", "none"));
            Assert.Equal("none", ini.GetString("Display", "sMissing", "none"));
        }

        [Fact]
        public void GetIntAndGetFloat_GiveTheDefaultForMissingKeys_AndGetFloatReadsACommaAsThePoint()
        {
            var ini = Ini("[General]\r\niNumHWThreads=7\r\nfScale=1,5\r\n");

            Assert.Equal(7, ini.GetInt("General", "iNumHWThreads", 0));
            Assert.Equal(3, ini.GetInt("General", "iMissing", 3));
            Assert.Equal(1.5f, ini.GetFloat("General", "fScale", 0f));
            Assert.Equal(2.5f, ini.GetFloat("General", "fMissing", 2.5f));
        }

        [Fact]
        public void GetBool_IsTrueOnlyForOne_AndGivesTheDefaultForMissingKeys()
        {
            // bTwo=2 gives false even with a default of true: any present value but "1" is false,
            // and only missing keys use the default.
            var ini = Ini("[Display]\r\nbOne=1\r\nbTwo=2\r\nbZero=0\r\n");

            Assert.True(ini.GetBool("Display", "bOne", false));
            Assert.False(ini.GetBool("Display", "bTwo", true));
            Assert.False(ini.GetBool("Display", "bZero", true));
            Assert.True(ini.GetBool("Display", "bMissing", true));
            Assert.False(ini.GetBool("Display", "bMissing", false));
        }

        [Fact]
        public void WriteValue_WritesBoolsAsOneOrZero()
        {
            var ini = Ini("[Display]\r\n");

            ini.WriteValue("Display", "bOn", true);
            ini.WriteValue("Display", "bOff", false);

            Assert.Equal("1", ini.GetString("Display", "bOn", "missing"));
            Assert.Equal("0", ini.GetString("Display", "bOff", "missing"));
        }

        [Fact]
        public void DeleteValue_RemovesOnlyThatKey()
        {
            var ini = Ini("[Display]\r\nbRemove=1\r\nbKeep=1\r\n");

            ini.DeleteValue("Display", "bRemove");

            // The raw file is checked, so the key line itself must be gone, not just emptied.
            Assert.DoesNotContain("bRemove", File.ReadAllText(_path));
            Assert.Equal("1", ini.GetString("Display", "bKeep", "missing"));
        }
    }
}
