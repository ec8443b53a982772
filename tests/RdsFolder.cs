using System;
using System.IO;
using Xunit;
using CS.Base.Doc;

namespace CS.Base.Doc.Tests
{
    /// <summary>
    /// Lays one temporary RDS folder, points RDS_FOLDER at it and runs the Rescue and GrandPrix
    /// Init once, as a caller of the suite does; the static classes keep that state for the run.
    /// </summary>
    public class RdsFolder
    {
        public readonly string Root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "Microsoft Robotics Dev Studio 4");

        public RdsFolder()
        {
            Directory.CreateDirectory(Path.Combine(Root, "CS.C/System/GP"));
            foreach (string id in new string[] { "T20", "P20", "P21", "PP1", "KC2" })
                Lay("store/media/CS.C/GP/SYS/" + id + "/DEF.CFL");

            DateTime today = DateTime.Today;
            LayMapLib("RC2", RscSYS.RSCAppID.RS2, false);
            LayMapLib("R20", RscSYS.RSCAppID.RS2, false, today.AddDays(6), today.AddDays(41));
            LayMapLib("R24", RscSYS.RSCAppID.RS2, false);
            LayMapLib("RP1", RscSYS.RSCAppID.RSP, true, today.AddDays(21));
            LayMapLib("RP2", RscSYS.RSCAppID.RSP, false, today.AddDays(-9));
            RscSYS.DefaultRSCInfo di = new RscSYS.DefaultRSCInfo();
            di.LanguageID = RscSYS.LanguageID.Chinese;
            di.AppID = RscSYS.RSCAppID.RSP;
            di.MapLibID = "RC2";
            di.NapFileName = "m.nap";
            CLR.Archive.Save_XMLObj(di, typeof(RscSYS.DefaultRSCInfo), Lay("store/media/CS.C/RSC/SYS/Sys.DI"));

            Environment.SetEnvironmentVariable("RDS_FOLDER", Root);
            RscSYS.Init("RSC", 0);
            GP_SYS.Init("GP", 0);
        }

        /// <summary>
        /// Creates an empty file, and its folders, under the root; returns its real path.
        /// </summary>
        public string Lay(string file)
        {
            string path = Path.Combine(Root, file);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, "");
            return path;
        }

        private void LayMapLib(string id, RscSYS.RSCAppID app, bool bCompete, params DateTime[] dl)
        {
            RscSYS.RSCMapLib lib = new RscSYS.RSCMapLib();
            lib.MapID = id;
            lib.AppID = app;
            lib.bCompete = bCompete;
            lib.Name = "Lib " + id;
            foreach (DateTime d in dl)
            {
                RscSYS.RSCMap map = new RscSYS.RSCMap();
                map.DL_Year = d.Year;
                map.DL_Month = d.Month;
                map.DL_Day = d.Day;
                lib.Maps.Add(map);
            }
            CLR.Archive.Save_XMLObj(lib, typeof(RscSYS.RSCMapLib), Lay("store/media/CS.C/RSC/SYS/" + id + "/DEF.ML"));
        }
    }

    [CollectionDefinition("RDS")]
    public class RdsCollection : ICollectionFixture<RdsFolder> { }
}
