using System.IO;
using System.Linq;
using Xunit;
using CS.Base.Doc;

namespace CS.Base.Doc.Tests
{
    [Collection("RDS")]
    public class RscSYSTests
    {
        private readonly RdsFolder rds;

        public RscSYSTests(RdsFolder rds)
        {
            this.rds = rds;
        }

        [Fact]
        public void InitLoadsMapLibsAndSixPlatforms()
        {
            RscSYS.SysInfo si = RscSYS.getSI();
            // All five libraries that the fixture lays are loaded.
            Assert.Equal(new[] { "RC2", "R20", "R24", "RP1", "RP2" }, si.MapLibs.Select(l => l.MapID));
            Assert.Equal(RscSYS.RegStatus.UnRegistered, RscSYS.Get_MapLib("R20", RscSYS.RSCAppID.RS2).Status);
            RscSYS.RSCMapLib r24 = RscSYS.Get_MapLib("R24", RscSYS.RSCAppID.RS2);
            // R24 reads Registered with 999 days even though the core refuses every query.
            Assert.Equal(RscSYS.RegStatus.Registered, r24.Status);
            Assert.Equal(999, r24.Days);
            // The text is the library's Name followed by "(Unregistered)".
            Assert.Equal("Lib R20(Unregistered)", RscSYS.Get_MapLib("R20", RscSYS.RSCAppID.RS2).ToString());

            Assert.Equal(6, si.platforms.Length);
            for (int i = 0; i < 6; i++) Assert.Equal((RscSYS.RSCAppID)i, RscSYS.getPlatform((RscSYS.RSCAppID)i).AppID);
            Assert.Equal(RscSYS.RegStatus.Registered, si.platforms[2].Status);
            // The third platform reads Registered, and this is its exact text.
            Assert.Equal("CoSpace Rescue : FS    V2.6.7:3.7.6", si.platforms[2].ToString());
        }

        [Fact]
        public void MapLibQueriesFilterByAppIdAndCompete()
        {
            // A library is found only under its own AppID.
            Assert.Null(RscSYS.Get_MapLib("R20", RscSYS.RSCAppID.RSP));
            // A competition library needs the compete flag set to true.
            Assert.Null(RscSYS.Get_MapLib("RP1", RscSYS.RSCAppID.RSP));
            Assert.Equal("RP1", RscSYS.Get_MapLib("RP1", RscSYS.RSCAppID.RSP, true).MapID);
            // Ids must match exactly; R2 is not taken as a prefix of R20.
            Assert.Null(RscSYS.Get_MapLib("R2", RscSYS.RSCAppID.RS2));
            Assert.Equal(new[] { "RC2", "R20", "R24" }, RscSYS.Get_MapLib_List(RscSYS.RSCAppID.RS2).Select(l => l.MapID));
            Assert.Equal(new[] { "RP1" }, RscSYS.Get_MapLib_List(RscSYS.RSCAppID.RSP, true).Select(l => l.MapID));

            Assert.True(RscSYS.IsPlatformAdded(RscSYS.RSCAppID.RS2, "R20"));
            // A null id checks only that the platform is added.
            Assert.True(RscSYS.IsPlatformAdded(RscSYS.RSCAppID.RS2, null));
            Assert.False(RscSYS.IsPlatformAdded(RscSYS.RSCAppID.RS2, "R21"));
            Assert.False(RscSYS.IsPlatformAdded(RscSYS.RSCAppID.RWP, "R20"));
        }

        [Fact]
        public void CombinedIdsComputeFromMapDatesOthersAskTheCore()
        {
            // RC2: the first map of R20 that beats the running best, 5 days left.
            Assert.Equal(5, RscSYS.GetRegDays_MapLib("RC2"));
            Assert.Equal(RscSYS.RegStatus.Registered, RscSYS.GetRegStatus_MapLib("RC2"));
            // RCP: the competition library RP1 is skipped, RP2 ran out 9 days ago.
            Assert.Equal(-9, RscSYS.GetRegDays_MapLib("RCP"));
            Assert.Equal(RscSYS.RegStatus.OutOfDate, RscSYS.GetRegStatus_MapLib("RCP"));
            Assert.Equal(-1000, RscSYS.GetRegDays_MapLib("RCS"));
            // A plain id asks the core, which refuses with -1.
            Assert.Equal(-1, RscSYS.GetRegDays_MapLib("R20"));
            Assert.Equal(RscSYS.RegStatus.UnRegistered, RscSYS.GetRegStatus_MapLib("R20"));
            // An unknown id reads as UnRegistered.
            Assert.Equal(RscSYS.RegStatus.UnRegistered, RscSYS.GetRegStatus_MapLib("R2"));
        }

        [Fact]
        public void RegMapLibWithRefusingCoreLeavesLibrary()
        {
            RscSYS.RSCMapLib lib = RscSYS.Get_MapLib("R20", RscSYS.RSCAppID.RS2);
            // The core refuses, so the library passed by ref keeps its days and status.
            RscSYS.RegMapLib(ref lib);
            Assert.Equal(-1, lib.Days);
            Assert.Equal(RscSYS.RegStatus.UnRegistered, lib.Status);
        }

        [Fact]
        public void DefaultsLoadFromAndSaveToSysDI()
        {
            // Sys.DI names RC2, so the text is English while the saved language stays Chinese.
            Assert.Equal(RscSYS.RSCAppID.RSP, RscSYS.GetDeafault_AppID());
            Assert.Equal("RC2", RscSYS.GetDeafault_MapID());
            Assert.Equal("m.nap", RscSYS.GetDeafault_MapFile());
            Assert.Equal(RscSYS.LanguageID.Chinese, RscSYS.GetInnerLanID());
            Assert.Equal(RscSYS.LanguageID.English, RscSYS.languageID);
            Assert.Equal("AI_RSC_RSP_V2019", RscSYS.GetAIString());

            // This rewrites Sys.DI and the defaults for the rest of the run; the language is left
            // as the file had it.
            RscSYS.SaveDeafaultInfo(RscSYS.RSCAppID.RSU, "RU1", "u.nap");
            RscSYS.DefaultRSCInfo saved = (RscSYS.DefaultRSCInfo)CLR.Archive.Load_XMLObj(
                Path.Combine(rds.Root, "store/media/CS.C/RSC/SYS/Sys.DI"), typeof(RscSYS.DefaultRSCInfo));
            Assert.Equal(RscSYS.RSCAppID.RSU, saved.AppID);
            Assert.Equal("RU1", saved.MapLibID);
            Assert.Equal("u.nap", saved.NapFileName);
            Assert.Equal(RscSYS.LanguageID.Chinese, saved.LanguageID);
            Assert.Equal("RU1", RscSYS.GetDeafault_MapID());
            Assert.Equal("AI_RSC_RSU_V2019", RscSYS.GetAIString());
        }
    }
}
