/*
 * Keeps process-wide helpers for the core. They cover one-time start-up of the core system, a
 * saved list of recently used SMP and DLL files, and conversion of paths between full form and a
 * form relative to a folder under the RDS_NAME directory. Init(Platform, User, ID) should run
 * first because it loads the recent-file list. The Add and GetRecent methods then work on that
 * list in memory, and SaveRecentFiles writes it back as XML. The path helpers rely on
 * GetShortFile_MSRDS, which drops everything up to the RDS_NAME segment, and on Get, which asks
 * the core for a folder root.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace CS.Base.Doc
{
    /// <summary>
    /// Round-tripped as XML by LoadRecentFiles and SaveRecentFiles, which work on these public
    /// fields and the parameterless constructor.
    /// </summary>
    [Serializable ]
    public class RecentFiles
    {
        public RecentFiles() { }
        public List<string> SMPFiles = new List<string>();
        public List<string> DLLFiles = new List<string>();
    }

    public static class CSF
    {
        #region Variables
        public static bool bGenerateSystemFile = false;
        /// <summary>
        /// Holds the message of the last failed load or save; it is only written, never thrown.
        /// </summary>
        private static string ErrorString = null ;
        /// <summary>
        /// Starts empty so the Add methods work when no saved list exists; LoadRecentFiles replaces
        /// it as a whole.
        /// </summary>
        private static RecentFiles recentFiles = new RecentFiles ();
        #endregion

        #region Initializing Funcs
        /// <summary>
        /// Returns true only when a fixed debug configuration file exists on the machine; its
        /// contents are never read.
        /// </summary>
        public static bool IsCLRDebug()
        {
            if (File.Exists("C:\\ZalleRa\\CLR_Debug.cfg")) return true;
            return false;
        }

        public static void LoadRecentFiles()
        {           
            try
            {
                // A missing file keeps the current in-memory list; a read failure is logged and
                // stored in ErrorString instead of propagating.
                if (File.Exists(Get (CSFolder.RDS) + "CS.C\\System\\GP\\RecentFile.xml"))
                    recentFiles = (RecentFiles)CLR.Archive.Load_XMLObj(Get (CSFolder.RDS) + "CS.C\\System\\GP\\RecentFile.xml", typeof(RecentFiles));

            }
            catch (Exception e) 
            { 
                Log(e.Message);
                ErrorString = e.Message; 
            }

        }
          public static void SaveRecentFiles()
        {
            try
            {
                if (recentFiles == null) return;
            CLR.Archive.Save_XMLObj(recentFiles, typeof (RecentFiles),Get (CSFolder.RDS) + "CS.C\\System\\GP\\RecentFile.xml");
            }
            catch (Exception e) 
            { 
                Log(e.Message);
                ErrorString = e.Message; 
            }

        }


        /// <summary>
        /// Keeps SMP paths oldest first, with the newest at the end. Paths that do not exist on
        /// disk are ignored entirely.
        /// </summary>
        public static void AddRecentFile_SMPFile(string smp_file)
        {
            if (!File.Exists(smp_file)) return;
            string ss = null;

            // The match ignores case, so an entry stored with different casing is replaced by the
            // caller's spelling rather than duplicated.
            foreach (string s in recentFiles.SMPFiles)
            {
                if (s.Equals(smp_file, StringComparison.InvariantCultureIgnoreCase))
                {
                    ss = s;
                    break;
                }
            }

            if (ss != null) recentFiles.SMPFiles.Remove(ss);
            recentFiles.SMPFiles.Add(smp_file);

            // Stale entries, whose files are gone, are gathered first and removed afterwards,
            // since removing during the foreach would throw.
            List<string> lsDel = new List<string>();
            foreach (string s in recentFiles  .SMPFiles )
                if (!File.Exists(s)) lsDel.Add (s);
             foreach (string s in lsDel) recentFiles  .SMPFiles .Remove (s);
            

            // Keeps the ten newest by trimming from the front; with 13 entries, indices 0 to 2 are
            // dropped.
            if (recentFiles  .SMPFiles .Count > 10) recentFiles  .SMPFiles .RemoveRange( 0, recentFiles  .SMPFiles .Count -10);

            
        }

        /// <summary>
        /// Unlike the SMP list, DLL paths are kept newest first: the path is inserted at index 0
        /// and any overflow is cut from the end.
        /// </summary>
        public static void AddRecentFile_DLLFile(string dll_file)
        {
            if (!File.Exists(dll_file)) return;
            string ss = null;

            foreach (string s in recentFiles.DLLFiles)
            {
                if (s.Equals(dll_file, StringComparison.InvariantCultureIgnoreCase))
                {
                    ss = s;
                    break;
                }
            }

            if (ss != null) recentFiles.DLLFiles.Remove(ss);
            recentFiles.DLLFiles.Insert(0,dll_file);

              List<string> lsDel = new List<string>();
            foreach (string s in recentFiles.DLLFiles)
                if (!File.Exists(s)) lsDel.Add (s);
            foreach (string s in lsDel) recentFiles.DLLFiles.Remove (s);




            // With 12 entries, indices 10 and 11 are removed, leaving the ten most recent.
            if (recentFiles.DLLFiles.Count > 10) recentFiles.DLLFiles.RemoveRange(10, recentFiles.DLLFiles.Count - 10);

        }

        /// <summary>
        /// Returns the live list, so a caller's edits change what SaveRecentFiles later writes.
        /// </summary>
        public static List <string> GetRecentSMPFiles()
        {
            if (recentFiles == null) return null;
            return recentFiles.SMPFiles;
        }
        public static List<string> GetRecentDLLFiles()
        {
            if (recentFiles == null) return null;
            return recentFiles.DLLFiles;
        }
       

        #region Base Funcs
        public static string Get(CSFolder fd)
        {
            return CS.Core.System.GetCSFolder((int)fd);
        }
        static int iLanguage = 0;

        static bool bInited = false;
        static string SoftwareName = "CSP";
        static string UserType = "U1";

        /// <summary>
        /// The device manager fields are set on every call. The core init, product key and
        /// recent-file load run once, and both Init overloads share bInited, so whichever runs
        /// first wins.
        /// </summary>
        public static void Init(string Platform, string User, int ID)
        {
            CS.Device.CsDevManager.iLanguage = CSF.iLanguage;
            CS.Device.CsDevManager.software = CSF.SoftwareName;
            CS.Device.CsDevManager.userType = CSF.UserType;

            if (bInited) return;

             ProductKey = CS.Core.System.Init(Platform, User, ID);

            bInited = true;

            CSF.LoadRecentFiles();
        }

        
         public static string CoreVersion = "3.7.6";
        public static string ProductKey ;

        /// <summary>
        /// Starts the core with a fixed platform string and does not load recent files or set the
        /// device manager fields.
        /// </summary>
        public static void Init(string Cat)
        {
              if (bInited) return;
            CS.Core.System.Init("MRS 9999",Cat , 0);
            bInited = true;
        }

        /// <summary>
        /// Builds an absolute path under folder fd from a relative or RDS_NAME-based path. Inputs
        /// that are null or shorter than 4 characters come back unchanged.
        /// </summary>
        public static string GetFullFile(string FileName, CSFolder fd)
        {
            if (FileName == null || FileName.Length<4)
            {
                return FileName;
            }

            // A drive path (one containing a colon) outside the RDS_NAME tree is refused with a
            // bilingual message and an empty string; Get3DObjFileName treats that empty string as
            // failure.
            if (FileName.Contains(":")&&!FileName.Contains (RDS_NAME ))
            {
                RscSYS.Show("The file \"" + FileName + "\" is not in Robotics Studio Folder.",
                    "文件：\"" + FileName + "\"不在Robotics Dev Studio 4 文件夹。");
                return "";
            }

            FileName = GetShortFile_MSRDS(FileName);
            string folder = Get(fd);
            string shortFolder = GetShortFile_MSRDS(folder);
            // If the relative path still contains the folder's own relative part, that part
            // becomes a separator, and doubled separators are merged so the folder is not repeated
            // after the prefix.
            if (shortFolder.Length>0 &&  FileName .Contains (shortFolder) )
                FileName = FileName.Replace(shortFolder, "\\");
            FileName = FileName.Replace("\\\\", "\\");
            return folder + FileName;
        }

        /// <summary>
        /// Reverse of GetFullFile: returns the path relative to folder fd. Null or very short input
        /// is returned after the RDS_NAME trimming.
        /// </summary>
        public static string GetShortFile(string FileName, CSFolder fd)
        {

            FileName = GetShortFile_MSRDS(FileName);

            if (FileName == null || FileName.Length <4)
            {
                return FileName;
            }

            string folder = GetShortFile_MSRDS(Get(fd));

            string shortFolder = GetShortFile_MSRDS(folder);
            // Example: "Media\car.obj" with a short folder of "Media" gives "car.obj".
            if (shortFolder .Length >1 &&  FileName.Contains(shortFolder))
                FileName = FileName.Replace(shortFolder + "\\", "");
            FileName = FileName.Replace("\\\\", "\\");
            return FileName;
        }

        const string RDS_NAME = "Microsoft Robotics Dev Studio 4";

        /// <summary>
        /// Splits on backslashes, dropping empty pieces, and rejoins only the segments after the
        /// RDS_NAME segment. Example: "C:\x\&lt;RDS_NAME&gt;\store\a.cs" gives "store\a.cs".
        /// Without that segment the input is returned unchanged.
        /// </summary>
        private static string GetShortFile_MSRDS(string FileName)
        {
            if (FileName == null || FileName.Length < 4) return FileName;
            string[] ss = new string[] { "\\" };
            string[] allS = FileName.Split(ss, StringSplitOptions.RemoveEmptyEntries);
            bool bStart = false;
            string retStr = string.Empty;
            for (int i = 0; i < allS.Length; i++)
            {
                if (bStart)
                {
                    retStr += allS[i];
                    if (i < allS.Length - 1) retStr += "\\";
                }
                // Each match clears the result, so if RDS_NAME appears more than once, the part
                // after the last one is kept.
                if (allS[i].Equals(RDS_NAME, StringComparison.CurrentCultureIgnoreCase))
                {
                    bStart = true;
                    retStr = string.Empty  ;
                }
            }

            if (bStart) return retStr;

            return FileName;  
        }

        /// <summary>
        /// Looks for a bos or obj file with the same base name under the media folder and returns
        /// its relative path. If neither exists, or the path cannot be resolved, the input is
        /// returned.
        /// </summary>
        public static string Get3DObjFileName(string FileName)
        {
            if (FileName == null || FileName.Length < 4) return FileName;

            string rfilename = GetFullFile(FileName, CSFolder.RDS_Media);
            if (rfilename.Length == 0) return FileName;
            // Assumes a three-letter extension: "car.xml" becomes "car." before the new suffix is
            // added.
            rfilename = rfilename.Remove(rfilename.Length - 3);
            // A bos file takes precedence over an obj file.
            if (File.Exists(rfilename + "bos"))
                return CSF.GetShortFile(rfilename + "bos", CSFolder.RDS_Media);

            if (File.Exists(rfilename + "obj"))
                return CSF.GetShortFile(rfilename + "obj", CSFolder.RDS_Media);
            return FileName;
        }

        #endregion

        #region Log Funs
        public static void Log(string info)
        {
            CLR.Archive.Log(info);        
        }

        #endregion
        #endregion

    }
}
