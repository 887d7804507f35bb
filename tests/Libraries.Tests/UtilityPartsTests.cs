using System;
using System.IO;
using System.Threading;
using Jaldalin.Pipe.Library;
using ROFST_FILE;
using Utils;
using WelnoNo;
using Xunit;

namespace Libraries.Tests
{
    public class UtilityPartsTests
    {
        [Fact]
        public void PrivateProfileReadsSectionsCaseInsensitively()
        {
            string ini = Path.GetTempFileName();
            File.WriteAllText(ini, "[RO Defaults]\r\nROPATH=\"C:\\RO\"\r\n[Graphics]\r\ndefaultext=.TIF\r\n");
            PrivateProfile pp = new PrivateProfile(ini);
            Assert.Equal("C:\\RO", pp.Attr("ro defaults", "ropath"));
            Assert.Equal(".TIF", pp.Attr("GRAPHICS", "DefaultExt"));
            Assert.Equal("", pp.Attr("Graphics", "missing"));
            File.Delete(ini);
        }

        [Fact]
        public void ThisTimeZoneGivesTheLocalOffset()
        {
            ThisTimeZone tz = new ThisTimeZone();
            DateTime when = new DateTime(2020, 6, 1);
            Assert.Equal(TimeZone.CurrentTimeZone.GetUtcOffset(when), tz.GetUtcOffset(when));
            Assert.Equal(tz.SpanTZ, TimeZone.CurrentTimeZone.GetUtcOffset(when));
        }

        [Fact]
        public void FstHeaderAndDbInfoRoundTrip()
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(ms);
            FST_FileHeader hdr = new FST_FileHeader();
            hdr.SetHeader(1234);
            hdr.Write(bw);
            ROFST_DbInfo dbi = new ROFST_DbInfo();
            dbi.dbiID = 1; dbi.dbiType = 2; dbi.dbiAW = 8; dbi.dbiGL = 22; dbi.dbiIL = 40; dbi.dbiAL = 60; dbi.dbiEND = 80;
            dbi.WriteUntAndShort(bw);
            bw.Write((uint)100); bw.Write((uint)110);
            dbi.dbiTitle = "Setpoints"; dbi.dbiAP = "SP";
            dbi.WriteStrings(bw);
            bw.Flush();
            Assert.Equal(hdr.GetStructSize() + dbi.GetStructSize() + 10 + 3, ms.Length);

            ms.Position = 0;
            BinaryReader br = new BinaryReader(ms);
            FST_FileHeader hdr2 = new FST_FileHeader();
            hdr2.Read(br);
            Assert.Equal(hdr.GetStructSize(), hdr2.hSize);
            Assert.Equal(1993, hdr2.hYear);
            Assert.Equal(1234u, hdr2.dboffset);
            Assert.True(hdr2.hcHund < 100);
            ROFST_DbInfo dbi2 = new ROFST_DbInfo();
            dbi2.Load(br);
            Assert.Equal(new uint[] { 1, 2, 8, 22, 40, 60, 80 }, new uint[] { dbi2.dbiID, dbi2.dbiType, dbi2.dbiAW, dbi2.dbiGL, dbi2.dbiIL, dbi2.dbiAL, dbi2.dbiEND });
            Assert.Equal((byte)'S', br.ReadByte());
        }

        [Fact]
        public void PipeServerReceivesTheClientsMessage()
        {
            string name = "WeldazaTest" + Guid.NewGuid().ToString("N");
            string got = null;
            ManualResetEvent done = new ManualResetEvent(false);
            PipeServer server = new PipeServer(name);
            server.PipeMessage += delegate (string msg) { got = msg; done.Set(); };
            server.Listen();
            new PipeClient(name).Send("Open 42");
            Assert.True(done.WaitOne(10000));
            Assert.Equal("Open 42", got);
        }

        [Fact]
        public void StatusWindowsShowProgressAndMessages()
        {
            WelnoNoBar bar = new WelnoNoBar("Creating RO.FST");
            bar.BarMax = 4;
            bar.BarStepValue = 1;
            bar.PerformStep();
            bar.PerformStep();
            bar.StatMsg = "Group 2";
            Assert.Equal(3, bar.BarValue);
            Assert.Equal("Group 2", bar.StatMsg);
            Assert.Equal("Creating RO.FST", bar.StatusBoxTitle);
            bar.Dispose();

            WelnoNoMessage msg = new WelnoNoMessage("Updating");
            msg.StatusMessage = "Field names";
            Assert.Equal("Field names", msg.StatusMessage);
            Assert.Equal("Updating", msg.StatusBoxTitle);
            msg.Dispose();
        }
    }
}
