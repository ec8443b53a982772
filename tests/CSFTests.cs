using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using CS.Base.Doc;

namespace CS.Base.Doc.Tests
{
    [Collection("RDS")]
    public class CSFTests
    {
        private readonly RdsFolder rds;

        public CSFTests(RdsFolder rds)
        {
            this.rds = rds;
            // The lists are static and shared by every test in the RDS collection, and the
            // returned list is the live one, so clearing it here gives each test an empty start.
            CSF.GetRecentSMPFiles().Clear();
            CSF.GetRecentDLLFiles().Clear();
        }

        private string[] Files(string name, int count)
        {
            // Files("s", 3) lays files/s0.f, s1.f and s2.f and returns their real paths, so each
            // file exists.
            return Enumerable.Range(0, count).Select(i => rds.Lay("files/" + name + i + ".f")).ToArray();
        }

        [Fact]
        public void SmpListKeepsTenNewestLastAndMovesCaseOnlyDuplicate()
        {
            string[] f = Files("s", 12);
            foreach (string s in f) CSF.AddRecentFile_SMPFile(s);
            CSF.AddRecentFile_SMPFile(f[0] + ".missing");
            // Twelve adds keep f[2] to f[11]; the missing file was never added.
            Assert.Equal(f.Skip(2), CSF.GetRecentSMPFiles());

            string upper = rds.Lay("files/S5.f");
            File.Delete(f[2]);
            // S5.f differs from s5.f only in case, so it takes f[5]'s place at the end. f[2],
            // deleted just before, drops out on this add, which leaves nine.
            CSF.AddRecentFile_SMPFile(upper);
            Assert.Equal(new[] { f[3], f[4], f[6], f[7], f[8], f[9], f[10], f[11], upper }, CSF.GetRecentSMPFiles());
        }

        [Fact]
        public void DllListKeepsTenNewestFirstAndMovesCaseOnlyDuplicate()
        {
            string[] f = Files("d", 12);
            foreach (string s in f) CSF.AddRecentFile_DLLFile(s);
            CSF.AddRecentFile_DLLFile(f[0] + ".missing");
            Assert.Equal(f.Skip(2).Reverse(), CSF.GetRecentDLLFiles());

            string upper = rds.Lay("files/D5.f");
            // The new name goes first and f[5] goes; f[2] still exists, so ten remain.
            CSF.AddRecentFile_DLLFile(upper);
            Assert.Equal(new[] { upper, f[11], f[10], f[9], f[8], f[7], f[6], f[4], f[3], f[2] }, CSF.GetRecentDLLFiles());
        }

        [Fact]
        public void SavedRecentFilesLoadBack()
        {
            string[] f = Files("r", 3);
            CSF.AddRecentFile_SMPFile(f[0]);
            CSF.AddRecentFile_DLLFile(f[1]);
            CSF.SaveRecentFiles();
            // This add is not saved, so the load below discards it.
            CSF.AddRecentFile_SMPFile(f[2]);

            CSF.LoadRecentFiles();
            Assert.Equal(new List<string> { f[0] }, CSF.GetRecentSMPFiles());
            Assert.Equal(new List<string> { f[1] }, CSF.GetRecentDLLFiles());
        }

        [Fact]
        public void FullAndShortFileAreInverseUnderMedia()
        {
            string full = CSF.GetFullFile("CS.C\\m\\a.xyz", CSFolder.RDS_Media);
            Assert.Equal(CSF.Get(CSFolder.RDS_Media) + "CS.C\\m\\a.xyz", full);
            Assert.Equal("CS.C\\m\\a.xyz", CSF.GetShortFile(full, CSFolder.RDS_Media));

            // A path of another install is moved under this one.
            string other = "\\old\\Microsoft Robotics Dev Studio 4\\store\\media\\CS.C\\m\\a.xyz";
            // A path holding another install's "Microsoft Robotics Dev Studio 4\store\media\" is
            // rebased onto this media folder.
            string moved = CSF.GetFullFile(other, CSFolder.RDS_Media);
            Assert.StartsWith(CSF.Get(CSFolder.RDS_Media), moved);
            Assert.Equal("CS.C\\m\\a.xyz", CSF.GetShortFile(moved, CSFolder.RDS_Media));

            // A bare name comes back as it is.
            Assert.Equal("a.b", CSF.GetFullFile("a.b", CSFolder.RDS_Media));
            Assert.Null(CSF.GetShortFile(null, CSFolder.RDS_Media));
        }

        [Fact]
        public void Get3DObjFileNamePrefersBosToObj()
        {
            rds.Lay("store/media/CS.C/3d/a.obj");
            // The name is relative to media; only the .obj exists yet.
            Assert.Equal("CS.C\\3d\\a.obj", CSF.Get3DObjFileName("CS.C\\3d\\a.xyz"));
            rds.Lay("store/media/CS.C/3d/a.bos");
            Assert.Equal("CS.C\\3d\\a.bos", CSF.Get3DObjFileName("CS.C\\3d\\a.xyz"));
            // With neither file present, the name stays unchanged.
            Assert.Equal("CS.C\\3d\\b.xyz", CSF.Get3DObjFileName("CS.C\\3d\\b.xyz"));

            // A rooted path outside the RDS folder shows a message, then comes back unchanged.
            CloseMessageWhenShown();
            Assert.Equal("C:\\other\\a.xyz", CSF.Get3DObjFileName("C:\\other\\a.xyz"));
        }

        /// <summary>
        /// Presses for the user on the next message box, which needs the X display that the test
        /// command starts.
        /// </summary>
        private static void CloseMessageWhenShown()
        {
            // A background thread, so a box that never shows cannot keep the test process alive.
            new Thread(() =>
            {
                while (Application.OpenForms.Count == 0) Thread.Sleep(50);
                Form f = Application.OpenForms[0];
                // The close is sent through BeginInvoke so that it runs on the form's own thread.
                f.BeginInvoke(new Action(f.Close));
            }) { IsBackground = true }.Start();
        }
    }
}
