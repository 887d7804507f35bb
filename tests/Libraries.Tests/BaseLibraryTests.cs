using System;
using System.Collections.Generic;
using System.IO;
using Jaldalin.Base.Library;
using Xunit;

namespace Libraries.Tests
{
    public class BaseLibraryTests
    {
        [Fact]
        public void SplitTextCarriesBoldOntoTheNextLine()
        {
            List<string> lines = RtfTools.SplitText(@"\b Bold words run over\b0  plain", 10);
            Assert.Equal(new[] { @"\b Bold words", @"\b run over\b0", "plain" }, lines);
        }

        [Fact]
        public void SplitTextKeepsEveryCharacterOfAWordLongerThanTheLine()
        {
            Assert.Equal(new[] { "abcdefghij", "kl" }, RtfTools.SplitText("abcdefghijkl", 10));
        }

        [Fact]
        public void SplitTextBreaksOnlyAtExplicitLines()
        {
            Assert.Equal(new[] { "one two three", "four" }, RtfTools.SplitText(@"one two three\line four", 3));
        }

        [Fact]
        public void BigNumKeepsAnOrderedFlagList()
        {
            BigNum bn = new BigNum("70,3,5");
            Assert.Equal("3,5,70", bn.FlagList);
            Assert.Equal("5", (bn & new BigNum("5,6")).FlagList);
            Assert.Equal("", (bn & new BigNum(64)).FlagList);
            Assert.Equal("70", (new BigNum(70) & new BigNum(70)).FlagList);
            Assert.Equal("3,5,6,70", (bn | new BigNum(6)).FlagList);
            Assert.Null(BigNum.MakeBigNum("-1"));
            Assert.Throws<FormatException>(() => new BigNum("1,,2"));
        }

        [Fact]
        public void BigNumIncludesOnlyFlagsItHolds()
        {
            BigNum bn = new BigNum("3,5,70");
            Assert.True(bn.Includes(new BigNum("5,70")));
            Assert.False(bn.Includes(new BigNum("5,6")));
        }

        public class Check
        {
            public string Name;
            public int Count;
        }

        [Fact]
        public void GenericSerializerRoundTripsWithoutSchemaAttributes()
        {
            string xml = GenericSerializer<Check>.StringSerialize(new Check { Name = "Tag", Count = 3 });
            Assert.DoesNotContain("xmlns:xsi", xml);
            Check back = GenericSerializer<Check>.StringDeserialize(xml);
            Assert.Equal("Tag", back.Name);
            Assert.Equal(3, back.Count);
        }

        [Fact]
        public void TmpFileNamesAndCleanUp()
        {
            Assert.Equal("A_1_2_Sect_Title.pdf", TmpFile.CreateFileName("A 1.2", null, "Sect/Title"));
            Assert.Equal("P1_5.pdf", TmpFile.CreateFileName("P1", "5", "x"));
            string dir = ObvolorSettings.TemporaryFolder;
            string doc = Path.Combine(dir, "t1.doc"), png = Path.Combine(dir, "t1.png");
            string oldPdf = Path.Combine(dir, "old.pdf"), newPdf = Path.Combine(dir, "new.pdf");
            foreach (string f in new[] { doc, png, oldPdf, newPdf }) File.WriteAllText(f, "x");
            File.SetLastAccessTime(oldPdf, DateTime.Now.AddHours(-2));
            TmpFile.RemoveAllTmps();
            Assert.False(File.Exists(doc));
            Assert.False(File.Exists(png));
            Assert.False(File.Exists(oldPdf));
            Assert.True(File.Exists(newPdf));
            File.Delete(newPdf);
        }

        [Fact]
        public void ProfileTimerPushAndPopTrackTheDepth()
        {
            ProfileTimer.Reset();
            ProfileTimer.TurnOnTracking("Profile.txt");
            int outer = ProfileTimer.Push(">Outer");
            int inner = ProfileTimer.Push(">Inner");
            Assert.Equal(2, ProfileTimer.Depth);
            ProfileTimer.Pop(inner);
            ProfileTimer.Pop(outer);
            Assert.Equal(0, ProfileTimer.Depth);
            ProfileTimer.TurnOffTracking();
            Assert.Contains(">Inner", ProfileTimer.TimerTable.Keys);
            Assert.Contains(">Outer", ProfileTimer.TimerTable.Keys);
        }

        [Fact]
        public void SettingsReadTheModeFromTheConfiguration()
        {
            // The test assembly's configuration file sets OperatingMode to DEMO.
            Assert.True(ObvolorSettings.DemoMode);
            Assert.False(ObvolorSettings.ProductionMode);
            Assert.Null(ObvolorSettings.GetDB());
        }

        [Fact]
        public void SettingsReadTheCommandLine()
        {
            string probe = Path.Combine(Path.GetDirectoryName(typeof(BaseLibraryTests).Assembly.Location), "ArgsProbe.exe");
            Assert.Equal(@".\SQLEXPRESS|Procs|12,14|True|True|False", Run(probe, "/DB=._SQLEXPRESS:Procs:12,14 /PROFILE /MODE=Debug"));
            Assert.Equal("db1|WELDAZA||False|False|True", Run(probe, "/Server=db1 /DB=WELDAZA /PROFILE=x"));
        }

        private static string Run(string exe, string args)
        {
            var psi = new System.Diagnostics.ProcessStartInfo("mono", "\"" + exe + "\" " + args) { UseShellExecute = false, RedirectStandardOutput = true };
            using (var p = System.Diagnostics.Process.Start(psi))
            {
                string output = p.StandardOutput.ReadToEnd().Trim();
                p.WaitForExit();
                return output;
            }
        }
    }
}
