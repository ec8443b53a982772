using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;
using CS.Base.Doc;
using static CS.Base.Doc.GP_SYS;

namespace CS.Base.Doc.Tests
{
    [Collection("RDS")]
    public class GP_SYSTests
    {
        private readonly RdsFolder rds;

        public GP_SYSTests(RdsFolder rds)
        {
            this.rds = rds;
        }

        [Fact]
        public void InitBuildsPlatformsFromMapFolders()
        {
            GP_Platform[] p = GetSysInfo().platforms;
            // These come from the map folders the fixture lays under GP/SYS.
            Assert.Equal(new[] { "T20", "P20", "P21" }, p[0].Maps.Select(m => m.MapID));
            Assert.Equal(new[] { "PP1" }, p[1].Maps.Select(m => m.MapID));
            Assert.Empty(p[2].Maps);
            Assert.Equal(new[] { "KC2" }, p[3].Maps.Select(m => m.MapID));
            for (int i = 0; i < 6; i++) Assert.Equal((GP_AppID)i, p[i].AppID);
            Assert.Equal(new List<GP_Status> { GP_Status.UnRegistered, GP_Status.UnRegistered, GP_Status.Registered }, p[0].Maps.Select(m => m.Status));
            Assert.Equal(GP_Status.Registered, p[1].Maps[0].Status);

            // Each platform with at least one map counts as added; p[2] has none and does not.
            Assert.Equal(new List<GP_Status> { GP_Status.Added, GP_Status.Added, GP_Status.NotAdded, GP_Status.Added, GP_Status.NotAdded, GP_Status.NotAdded },
                p.Select(x => x.Status));
            Assert.Equal(0, p[3].Days);
            Assert.Equal(-100, p[4].Days);

            Assert.Equal("GrandPrix - I     V2.6.7", p[0].ToString());
            // The text, spelling included, is exactly what ToString gives for a platform with no
            // maps.
            Assert.Equal("GrandPrix - III     V2.6.7(No Platfrom)", p[2].ToString());
            Assert.Equal("P20(Unregistered)", p[0].Maps[1].ToString());
        }

        [Fact]
        public void PackagePlatformAndRegQueries()
        {
            Assert.Equal(GP_Status.Registered, GetPackageStatus(GP_AppID.KS2, "P21"));
            Assert.Equal(GP_Status.UnRegistered, GetPackageStatus(GP_AppID.KS2, "P20"));
            Assert.Equal(999, GetPackageDays(GP_AppID.KCS, "PP1"));
            // The stub core answers -1 for every day query.
            Assert.Equal(-1, GetPackageDays(GP_AppID.KS2, "P20"));
            Assert.Equal(GP_Status.UnRegistered, GetPlatformStatus(GP_AppID.KS2));
            Assert.Equal(100, GetPlatformDays(GP_AppID.KS2));

            Assert.Equal("P20 8900", GetRegStr("P20"));
            // Only some ids have a registration string; these five give null.
            foreach (string id in new[] { "EXP", "P21", "PP1", "PS1", "P2" }) Assert.Null(GetRegStr(id));
            Assert.Equal("KC2 8900", GetRegStr("KC2"));
            // EXP reads Registered even though the core answers UnRegistered for every other id.
            Assert.Equal("Registered", GetRegInfo("EXP"));
            Assert.Equal("UnRegistered", GetRegInfo("P20"));
            Assert.Equal("UnRegistered", GetRegInfo("KC2"));
        }

        [Fact]
        public void RegMapWithRefusingCoreLeavesMap()
        {
            GP_Map map = GetSysInfo().platforms[0].Maps[1];
            // The stub core refuses, so the map passed by ref keeps its status and days.
            RegMap(ref map);
            Assert.Equal(GP_Status.UnRegistered, map.Status);
            Assert.Equal(-1, map.Days);
        }

        [Fact]
        public void DefaultsAndAIInterfaceFollowSysGPS()
        {
            foreach (GP_AppID app in new[] { GP_AppID.KS2, GP_AppID.KSP, GP_AppID.KSS, GP_AppID.KC2, GP_AppID.KCP, GP_AppID.KCS })
                Assert.Equal(app.ToString(), GetDeafault_MapID(app));
            // No app is chosen until one is saved.
            Assert.Equal(GP_AppID.None, GetDeafault_AppID());

            // Only KSP's slot in MapIDs changes; the other five keep their defaults.
            SaveDeafaultInfo(GP_AppID.KSP, "PP1");
            DefaultSysInfo saved = (DefaultSysInfo)CLR.Archive.Load_XMLObj(
                Path.Combine(rds.Root, "store/media/CS.C/GP/SYS/Sys.GPS"), typeof(DefaultSysInfo));
            Assert.Equal(GP_AppID.KSP, saved.AppID);
            Assert.Equal(new[] { "KS2", "PP1", "KSS", "KC2", "KCP", "KCS" }, saved.MapIDs);
            Assert.Equal("AI_GP_U12_V2019", GetAIString());
            Assert.True(IsSameAIInterface("AI_GP_U12_V2019"));
            Assert.False(IsSameAIInterface("AI_GP_SC_V2019"));
            // A prefix of the AI string does not match.
            Assert.False(IsSameAIInterface("AI_GP_U1"));

            // This changes the shared category to FS and the default app to KS2 for every later
            // test in the run, so the checks above hold only before it.
            Update_Cat_Lan_ForEXP();
            Assert.Equal(GP_Cat.FS, GP_Category);
            Assert.Equal(GP_AppID.KS2, GetDeafault_AppID());
            Assert.True(IsSameAIInterface("AI_GP_SC_V2019"));
            Assert.True(IsSameAIInterface("AI_FS_SC_V2019"));
            Assert.True(IsSameAIInterface("AI_GP_FS_V2019"));
        }
    }
}
