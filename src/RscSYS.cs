using System;
using System.Collections.Generic;
using System.Reflection.Emit;
using System.IO;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace CS.Base.Doc
{
    /// <summary>
    /// Static holder for the rescue product setup: edition platforms, map libraries with their
    /// registration state, the saved default choices and the English or Chinese text switch. Init
    /// must run before most members, since the map library list is filled only there.
    /// </summary>
    public static class RscSYS
    {
        /// <summary>
        /// Copied into the loaded system info on every load, so a saved Sys.SI never keeps an older
        /// version string.
        /// </summary>
        public static string RSCVersion = "2.6.7";
        #region Defines
        /// <summary>
        /// The numeric values double as indexes into SysInfo.platforms, which has six slots, so
        /// values must stay 0 to 5 and unique.
        /// </summary>
        public enum RSCAppID { RWP = 0, RWA = 1, RS2 = 2, RSP = 3, RSS = 4, RSU = 5 }
        public enum BotType { BotRoll = 0, VRBotD1 = 1}
        public enum LanguageID { None = -1, English = 0, Chinese = 1 }
        /// <summary>
        /// The ToString overrides append a suffix only for NotAdded, UnRegistered and OutOfDate;
        /// Registered and Bonding show the bare name.
        /// </summary>
        public enum RegStatus { NotAdded = 0, UnRegistered = 1, Registered = 2, OutOfDate = 3, Bonding = 4}
        public enum UserType { User = 0, PowerUser = 1, Amin = 2 }

        /// <summary>
        /// Saved as XML to Sys.DI by SaveDeafaultInfo and read back by LoadDeafaultInfo.
        /// </summary>
        public class DefaultRSCInfo
        {
            public LanguageID LanguageID;
            public RSCAppID AppID;
            public string MapLibID; 
            public string NapFileName;
        }


        public class RSCMap
        {
            public string Name = "";
            public string NameCN = "";
            public long FileLength = 0;
            public string MapFile; 
            public string Password = null;
            /// <summary>
            /// DL_Year, DL_Month and DL_Day build a DateTime in GetRegDays_ComputePlatform, so a
            /// map left at the zero defaults throws there.
            /// </summary>
            public int DL_Year = 0;
            public int DL_Day = 0;
            public int DL_Month = 0;

            /// <summary>
            /// An empty or null Name falls back to a generic localized label rather than showing a
            /// blank entry.
            /// </summary>
            public override string ToString()
            {
                string str = Name;
                if (str == null || str.Length == 0) return RscSYS.Get("Rescue Map", "搜救地图");
                return str;
            }
        }

        public class RSCMapLib
        {
            public RSCAppID AppID;
            public bool bCompete = false;
            public string MapID = ""; 
            public string MapVer = "1.0.0"; 
            public RegStatus Status = RegStatus.NotAdded;
            public string Name = ""; 
            public string NameCN = ""; 
            public int Days = 0;
            public List<RSCMap> Maps = new List<RSCMap>();
            /// <summary>
            /// This override also changes state: for the four listed IDs it forces Days to 999 and
            /// Status to Registered, so merely displaying such a library marks it registered.
            /// </summary>
            public override string ToString()
            {
                string str = Name;
                // NameCN must not be null here, since Length is read directly; a Chinese name of
                // two characters or fewer is ignored and Name is used.
                if (NameCN.Length > 2) str = RscSYS.Get(Name, NameCN);
                if (MapID.Equals("R24") || MapID.Equals("RP4") || MapID.Equals("RS4") || MapID.Equals("RU4"))
                {
                    Days = 999; Status = RegStatus.Registered;
                }
                if (this.Status == RegStatus.NotAdded) str += RscSYS.Get("(No Platfrom)", "(没平台)");
                if (this.Status == RegStatus.UnRegistered) str += RscSYS.Get("(Unregistered)", "(未注册)");
                if (this.Status == RegStatus.OutOfDate) str += RscSYS.Get("(Out of Date)", "(已过期)");
                return str;
            }
        }

        public class RSCPlatform
        {
            public RSCAppID AppID; 
            public RegStatus Status;
            public int Days = 0;
            public bool bCompete = false;
            public string Name = ""; 
            public string NameCN = ""; 
            public string RDIFile;
            public BotType BotType = BotType.BotRoll; 
            public int MovingObjInWorld2 = 0; 
            public bool bRegenrateGem;
            public bool bStopWhenCollectedAllGem = false;
            public bool bRandomPlaceGem;
            public bool bHasTeleport = false;
            public bool bHasWorld1 = false;
            public bool bHasRealBot = false;
            public bool bHasWall = false;
            public bool bHasShadow = false;
            public bool bHasCordinate = false;
            public bool bHasBlindArea = false;
            public bool bHasVision = false;
            public int CompetitionDuration_CS = 0;
            public int CompetitionDuration_CS_Diff = 0;
            public int CompetitionDuration_VR = 0;
            public bool bHasSuperGem = true;

            /// <summary>
            /// Appends the system version and core version to the name, so _RSC_SysInfo must be set
            /// before this is shown.
            /// </summary>
            public override string ToString()
            {
                string str = Name + "    V" + RscSYS._RSC_SysInfo.Version  + ":" + CSF.CoreVersion;
                if (NameCN.Length > 2) str = RscSYS.Get(Name, NameCN) + "    V" + RscSYS._RSC_SysInfo.Version + ":" + CSF.CoreVersion;
                if(this.Status == RegStatus.NotAdded)  str += RscSYS.Get("(No Platfrom)", "(没平台)"); 
                if(this.Status == RegStatus.UnRegistered)  str += RscSYS.Get("(Unregistered)", "(未注册)");
                if(this.Status == RegStatus.OutOfDate) str += RscSYS.Get("(Out of Date)", "(已过期)");  
                return str;
            }
        }

        public class SysInfo
        {
            public UserType User;
            public string Version;
            /// <summary>
            /// Indexed by (int)RSCAppID; InitSysInfo_RSC fills all six slots, and UpdateRegStatus
            /// expects each slot to be non-null.
            /// </summary>
            public RSCPlatform[] platforms = new RSCPlatform[6];
            public List<RSCMapLib> MapLibs = new List<RSCMapLib>();
        }
        #endregion

        #region Language
        /// <summary>
        /// Replaced wholesale when Sys.DI is loaded; otherwise it keeps these defaults.
        /// </summary>
        private static RscSYS.DefaultRSCInfo _DfSysInfo = new RscSYS.DefaultRSCInfo();
        /// <summary>
        /// The language actually used for text, which may differ from InnerLanID: LoadDeafaultInfo
        /// forces English for some map libraries while InnerLanID keeps the saved choice.
        /// </summary>
        public static RscSYS.LanguageID languageID = RscSYS.LanguageID.English;
        public static string Get(string EnStr, string CnString)
        {
            if (languageID == LanguageID.Chinese) return CnString;
            else return EnStr;
        }
        #endregion
        public static string RSC_SYS_Folder;
        #region Platform
        private static SysInfo _RSC_SysInfo = new SysInfo();
        public static bool bClrExp = false;

        public static RSCPlatform curPltfm;
        public static RSCMap curMap;
        public static string[] MapIDs_FS = { "R20", "R21", "R22", "R23", "R24", "R25",
                                           "R26", "R27", "R28",  "R29", "R2A", "R2B" };
        public static string[] MapIDs_U12 = { "RP0", "RP1", "RP2", "RP3", "RP4", "RP5",
                                           "RP6", "RP7", "RP8",  "RP9", "RPA", "RPB" };
        public static string[] MapIDs_U19 = { "RS0", "RS1", "RS2", "RS3", "RS4", "RS5",
                                           "RS6", "RS7", "RS8",  "RS9", "RSA", "RSB" };
        public static string[] MapIDs_UNV = { "RU0", "RU1", "RU2", "RU3", "RU4", "RU5",
                                           "RU6", "RU7", "RU8",  "RU9", "RUA", "RUB" };
        private static string SoftwareName = "CSP";
        private static string HWType = "U1";
        /// <summary>
        /// The saved language choice; this one, not languageID, is written back to Sys.DI and
        /// passed to the device manager.
        /// </summary>
        private static LanguageID InnerLanID = LanguageID.English;
        public static string GetAIString()
        {
            // Embeds the default AppID name, for example "AI_RSC_RS2_V2019" for the RS2 edition.
            return "AI_RSC_" + _DfSysInfo.AppID + "_" + "V2019"; 
        }

        public static LanguageID GetInnerLanID()
        {
            return InnerLanID;
        }

        public static UserType GetUserType()
        {
            return _RSC_SysInfo.User;
        }

        public static DialogResult Show(string EnStr, string CnString) 
        {
            if (languageID == LanguageID.Chinese)  return MessageBox.Show(CnString);
            else return MessageBox.Show(EnStr);
        }

        public static DialogResult Show(string EnStr, string CnString, string caption, MessageBoxButtons bt)
        {
            if (languageID == LanguageID.Chinese) return MessageBox.Show(CnString, caption, bt);
            else return MessageBox.Show(EnStr, caption, bt);
        }

        /// <summary>
        /// Passes true, so the saved Sys.SI is skipped and a fresh built-in set of six platforms is
        /// returned.
        /// </summary>
        public static RscSYS.SysInfo InitAndGetSysInfo()
        {
            InitSysInfo_RSC(true);
            return _RSC_SysInfo;
        }
        /// <summary>
        /// With bNew false it first tries the saved Sys.SI; any load failure or missing file falls
        /// through to the built-in defaults below.
        /// </summary>
        private static void InitSysInfo_RSC(bool bNew = false)
        {
            // Cleared first so that the null check below decides whether the defaults are built.
            _RSC_SysInfo = null;
            try
            {
                if (!bNew)
                {
                    string file = CSF.Get(CSFolder.RDS_Media_CS) + "RSC\\Sys\\Sys.SI";
                    if (File.Exists(file))
                    {
                        _RSC_SysInfo = (RscSYS.SysInfo)CLR.Archive.LoadObj(file, typeof(RscSYS.SysInfo), CLR.Archive.GetMap());
                        if (_RSC_SysInfo != null) // Always update version
                             _RSC_SysInfo.Version = RSCVersion;
                    }
                }
            }
            catch
            {
                _RSC_SysInfo = null;
            }
            if (_RSC_SysInfo == null)
            {
                _RSC_SysInfo = new SysInfo();
                _RSC_SysInfo.Version = RSCVersion;
                _RSC_SysInfo.User = RscSYS.UserType.User;
                string CarRDIFile = "CS.C\\RSC\\Map\\robot\\car.rdi";
                string CarR3RDIFile = "CS.C\\RSC\\Map\\robot\\carR3.rdi";

                #region FS
                RscSYS.RSCPlatform rp = new RscSYS.RSCPlatform();
                {
                    rp.AppID = RscSYS.RSCAppID.RS2;
                    rp.bHasBlindArea = false;
                    rp.bHasCordinate = true;
                    rp.bHasRealBot = false;
                    rp.bHasShadow = false;
                    rp.bHasTeleport = false;
                    rp.bHasVision = false;
                    rp.bHasWall = true;
                    rp.bHasWorld1 = false;
                    rp.BotType = RscSYS.BotType.VRBotD1;
                    rp.bRandomPlaceGem = true;
                    rp.bRegenrateGem = true;
                    rp.bStopWhenCollectedAllGem = false;
                    rp.bHasSuperGem = false;
                    rp.CompetitionDuration_CS = 0;
                    rp.CompetitionDuration_CS_Diff = 0;
                    rp.CompetitionDuration_VR = 5;
                    // -1 days is the not yet registered marker; UpdateRegStatus later rewrites
                    // Days for every platform.
                    rp.Days = -1;
                    rp.MovingObjInWorld2 = 0;
                    rp.Name = "CoSpace Rescue : FS";
                    rp.NameCN = "酷思倍搜救：新秀";
                    rp.RDIFile = CarR3RDIFile;
                    rp.Status = RscSYS.RegStatus.UnRegistered;

                    // Each block stores its platform by AppID, so the order of the blocks does not
                    // matter, but leaving an AppID out would leave a null slot.
                    _RSC_SysInfo.platforms[(int)rp.AppID] = rp;
                }
                #endregion

                #region U12
                {
                    rp = new RSCPlatform();
                    rp.AppID = RscSYS.RSCAppID.RSP;
                    rp.bHasBlindArea = false;
                    rp.bHasCordinate = true;
                    rp.bHasRealBot = true;
                    rp.bHasShadow = false;
                    rp.bHasTeleport = false;
                    rp.bHasVision = false;
                    rp.bHasWall = true;
                    rp.bHasWorld1 = true;
                    rp.BotType = RscSYS.BotType.VRBotD1;
                    rp.bRandomPlaceGem = true;
                    rp.bRegenrateGem = true;
                    rp.bStopWhenCollectedAllGem = false;
                    rp.bHasSuperGem = true;
                    rp.CompetitionDuration_CS = 3;
                    rp.CompetitionDuration_CS_Diff = 0;
                    rp.CompetitionDuration_VR = 3;
                    rp.Days = -1;
                    rp.MovingObjInWorld2 = 0;
                    rp.Name = "CoSpace Rescue : U12";
                    rp.NameCN = "酷思倍搜救：U12";
                    rp.RDIFile = CarR3RDIFile;
                    rp.Status = RscSYS.RegStatus.UnRegistered;

                    _RSC_SysInfo.platforms[(int)rp.AppID] = rp;
                }
                #endregion

                #region U19
                {
                    rp = new RSCPlatform();
                    rp.AppID = RscSYS.RSCAppID.RSS;
                    rp.bHasBlindArea = true;
                    rp.bHasCordinate = true;
                    rp.bHasRealBot = true;
                    rp.bHasShadow = false;
                    rp.bHasTeleport = false;
                    rp.bHasVision = false;
                    rp.bHasWall = false;
                    rp.bHasWorld1 = true;
                    rp.BotType = RscSYS.BotType.VRBotD1;
                    rp.bRandomPlaceGem = true;
                    rp.bRegenrateGem = true;
                    rp.bStopWhenCollectedAllGem = false;
                    rp.bHasSuperGem = true;
                    rp.CompetitionDuration_CS = 3;
                    rp.CompetitionDuration_CS_Diff = 0;
                    rp.CompetitionDuration_VR = 3;
                    rp.Days = -1;
                    rp.MovingObjInWorld2 = 0;
                    rp.Name = "CoSpace Rescue : U19";
                    rp.NameCN = "酷思倍搜救：U19";
                    rp.RDIFile = CarRDIFile;
                    rp.Status = RscSYS.RegStatus.UnRegistered;

                    _RSC_SysInfo.platforms[(int)rp.AppID] = rp;
                }
                #endregion

                #region University
                {
                    rp = new RSCPlatform();
                    rp.AppID = RscSYS.RSCAppID.RSU;
                    rp.bHasBlindArea = true;
                    rp.bHasCordinate = false;
                    rp.bHasRealBot = true;
                    rp.bHasShadow = true;
                    rp.bHasTeleport = false;
                    rp.bHasVision = true;
                    rp.bHasWall = false;
                    rp.bHasWorld1 = true;
                    rp.BotType = RscSYS.BotType.VRBotD1;
                    rp.bRandomPlaceGem = true;
                    rp.bRegenrateGem = true;
                    rp.bStopWhenCollectedAllGem = false;
                    rp.bHasSuperGem = true;
                    rp.CompetitionDuration_CS = 3;
                    rp.CompetitionDuration_CS_Diff = 0;
                    rp.CompetitionDuration_VR = 3;
                    rp.Days = -1;
                    rp.MovingObjInWorld2 = 3;
                    rp.Name = "CoSpace Rescue : University";
                    rp.NameCN = "酷思倍搜救：大学";
                    rp.RDIFile = CarRDIFile;
                    rp.Status = RscSYS.RegStatus.UnRegistered;

                    _RSC_SysInfo.platforms[(int)rp.AppID] = rp;
                }
                #endregion
                {
                    rp = new RSCPlatform();
                    rp.AppID = RscSYS.RSCAppID.RWP;
                    rp.bHasBlindArea = true;
                    rp.bHasCordinate = true;
                    rp.bHasRealBot = true;
                    rp.bHasShadow = false;
                    rp.bHasTeleport = true;
                    rp.bHasVision = false;
                    rp.bHasWall = false;
                    rp.bHasWorld1 = true;
                    rp.BotType = RscSYS.BotType.VRBotD1;
                    rp.bRandomPlaceGem = true;
                    rp.bRegenrateGem = true;
                    rp.bStopWhenCollectedAllGem = false;
                    rp.CompetitionDuration_CS = 5;
                    rp.CompetitionDuration_CS_Diff = 2;
                    rp.CompetitionDuration_VR = 3;
                    rp.Days = -1;
                    rp.MovingObjInWorld2 = 3;
                    rp.Name = "RCJ CoSpace Rescue--Advance";
                    rp.NameCN = "酷思倍RCJ搜救--高级";
                    rp.RDIFile = CarRDIFile;
                    rp.Status = RscSYS.RegStatus.UnRegistered;

                    _RSC_SysInfo.platforms[(int)rp.AppID] = rp;
                }
                {
                    rp = new RSCPlatform();
                    rp.AppID = RscSYS.RSCAppID.RWA;
                    rp.bHasBlindArea = false;
                    rp.bHasCordinate = false;
                    rp.bHasRealBot = false;
                    rp.bHasShadow = false;
                    rp.bHasTeleport = true;
                    rp.bHasVision = false;
                    rp.bHasWall = true;
                    rp.bHasWorld1 = true;
                    rp.BotType = RscSYS.BotType.VRBotD1;
                    rp.bRandomPlaceGem = true;
                    rp.bRegenrateGem = true;
                    rp.bStopWhenCollectedAllGem = false;
                    rp.CompetitionDuration_CS = 5;
                    rp.CompetitionDuration_CS_Diff = 2;
                    rp.CompetitionDuration_VR = 3;
                    rp.Days = -1;
                    rp.MovingObjInWorld2 = 3;
                    rp.Name = "RCJ CoSpace Rescue--Preliminary";
                    rp.NameCN = "酷思倍RCJ搜救--基础";
                    rp.RDIFile = CarRDIFile;
                    rp.Status = RscSYS.RegStatus.UnRegistered;

                    _RSC_SysInfo.platforms[(int)rp.AppID] = rp;
                }
            }
              
        }

        /// <summary>
        /// Asks before re-registering when more than three days remain, then calls UpdateRegStatus.
        /// That call sets every platform not NotAdded to Registered with 999 days, overwriting
        /// iDays.
        /// </summary>
        public static void RegPlatform(ref RscSYS.RSCPlatform gpPlatfrom)
        {
            if (gpPlatfrom == null) return;
            if (gpPlatfrom.Days > 3 && gpPlatfrom.Status == RegStatus.Registered)
            {
                if (Show("The current registration is still valid for " + gpPlatfrom.Days +
                 " days. If you continue to register, the expiration date will be updated with current Serial No.",
                "当前注册还有" + gpPlatfrom.Days + "天有效期。如果继续注册，有效期将根据当前签序列号更新。",
                Get("Continue Registration?",  "继续注册?"), MessageBoxButtons.YesNo) != DialogResult.Yes) return;
            }
            // A negative result leaves Days and Status unchanged.
            int iDays = CS.Core.System.Reg_CSC(gpPlatfrom.AppID.ToString() + " 8900");
            if (iDays >= 0)
            {
                gpPlatfrom.Days = iDays;
                gpPlatfrom.Status = RegStatus.Registered;
            }

            UpdateRegStatus();  
         }

        public static void RegMapLib(ref RscSYS.RSCMapLib rml)
        {
            if (rml == null) return; 
            // These four libraries are treated as always registered and never go through
            // registration.
            if (rml.MapID.Equals("R24") || rml.MapID.Equals("RP4") || rml.MapID.Equals("RS4") || rml.MapID.Equals("RU4"))
            {
                return;
            }
               
            if (rml.Days > 3 && rml.Status == RegStatus.Registered)
            {
                if (Show("The current registration is still valid for " + rml.Days +
                 " days. If you continue to register, the expiration date will be updated with current Serial No.",
                "当前注册还有" + rml.Days + "天有效期。如果继续注册，有效期将根据当前签序列号更新。",
                Get("Continue Registration?", "继续注册?"), MessageBoxButtons.YesNo) != DialogResult.Yes) return;
            }
            int iDays = CS.Core.System.Reg_CSC(rml.MapID + " 8900");
            // Status is judged from Days after the update, so a failed call (negative) keeps the
            // old Days, and if those are positive the library is still marked Registered.
            if (iDays >= 0) rml.Days = iDays;
            if(rml.Days > 0)  rml.Status = RegStatus.Registered;
        }

        /// <summary>
        /// A three-character MapID must have its own DEF.ML; after that the result is true if any
        /// library of the edition exists. RWP and RWA have no ID list, so they always give false.
        /// </summary>
        public static bool IsPlatformAdded(RSCAppID app, string MapID)
        {
            List<string> mapIDs = new List<string>();
            if (app == RSCAppID.RS2) mapIDs.AddRange(MapIDs_FS);
            if (app == RSCAppID.RSP) mapIDs.AddRange(MapIDs_U12);
            if (app == RSCAppID.RSS) mapIDs.AddRange(MapIDs_U19);
            if (app == RSCAppID.RSU) mapIDs.AddRange(MapIDs_UNV);

            string file;
            // A null MapID or one of any other length skips this specific check.
            if (MapID != null && MapID.Length == 3)
            {
                file = CSF.Get(CSFolder.RDS_Media) + "CS.C\\RSC\\SYS\\" + MapID + "\\DEF.ML";
                if (!File.Exists(file)) return false; 
            }
           
            
            foreach (string id in mapIDs)
            {
                file = CSF.Get(CSFolder.RDS_Media) + "CS.C\\RSC\\SYS\\" + id + "\\DEF.ML"; 
                if (File.Exists(file)) return true; 
            }

            return false; 
        }


        /// <summary>
        /// Tries the four combined IDs and every edition ID; each found DEF.ML is loaded, and a
        /// failure in one library shows a message and moves on to the rest. It always returns true.
        /// </summary>
        private static bool AddMapLibs()
        {
            List<string> ids = new List<string>();
            ids.AddRange(new string[] { "RC2", "RCP", "RCS", "RCU" });
            ids.AddRange(MapIDs_FS); 
            ids.AddRange(MapIDs_U12);
            ids.AddRange(MapIDs_U19);
            ids.AddRange(MapIDs_UNV);
            foreach (string lid in ids)
            {
                try
                {
                    string file = CSF.Get(CSFolder.RDS_Media) +  "CS.C\\RSC\\SYS\\" + lid + "\\DEF.ML"; 
                    RSCMapLib mapLib = null;
                    if (!File.Exists(file)) continue;  // Map lib is not added continue

                    try 
                    {
                        mapLib = (RSCMapLib)CLR.Archive.LoadObj(file, typeof(RSCMapLib), CLR.Archive.GetMap());
                        // Loaded libraries start as UnRegistered; UpdateRegStatus then sets the
                        // real state.
                        mapLib.Status = RegStatus.UnRegistered; 
                    }
                    catch
                    {
                        mapLib = null; 
                    }
                   

                    if (mapLib == null) { Show("Error in loading map library!", "装载地图时错误！"); continue; }
                    _RSC_SysInfo.MapLibs.Add(mapLib);
                }
                catch (Exception exc)
                {
                    Show("Error Info:\r\n\r\n" + exc.ToString(), "出错信息:\r\n\r\n" + exc.ToString());
                }
            }
            return true;
        }

        /// <summary>
        /// Platforms that are added are unconditionally set to Registered with 999 days; only map
        /// libraries get their days from Get_CSC_DayInfo.
        /// </summary>
        public static void UpdateRegStatus()
        {
            if (_RSC_SysInfo == null) return;
            for (int i = 0; i < _RSC_SysInfo.platforms.Length; i++)
            {
                RSCPlatform plt = _RSC_SysInfo.platforms[i];
                // A null slot throws here.
                if (plt.Status == RegStatus.NotAdded)
                {
                    plt.Days = -1; 
                }
                else
                {
                    plt.Days = 999;
                    plt.Status = RegStatus.Registered;
                }
            }
            if (_RSC_SysInfo.MapLibs == null) return; 
            foreach (RSCMapLib lib in _RSC_SysInfo.MapLibs)
            {
                if (lib.MapID.Equals("R24") || lib.MapID.Equals("RP4") || lib.MapID.Equals("RS4") || lib.MapID.Equals("RU4"))
                {
                    lib.Days = 999;
                    lib.Status = RegStatus.Registered;
                    continue; 
                }
                lib.Days = CS.Core.System.Get_CSC_DayInfo(lib.MapID + " 8900");
                // -1 means unregistered; any other negative number means the registration has
                // expired.
                if (lib.Days < 0)
                {
                    if(lib.Days == -1)lib.Status = RegStatus.UnRegistered; 
                    else lib.Status = RegStatus.OutOfDate; 
                }
                else  lib.Status = RegStatus.Registered;
            }
        }

        public static RSCPlatform getPlatform(RSCAppID appID)
        {
            if (_RSC_SysInfo == null) return null;
            if (_RSC_SysInfo.platforms == null) return null; 
            // Indexes by AppID value, valid for the six defined IDs.
            return _RSC_SysInfo.platforms[(int)appID]; 
        }
        #endregion
        #region Init

        public static SysInfo getSI()
        {
            return _RSC_SysInfo; 
        }
        private static bool bInited = false;
        /// <summary>
        /// Shares bInited with Init, so whichever runs first makes the other skip its core setup.
        /// </summary>
        public static void InitTool()
        {
            if (bInited) return;
            CS.Core.System.Init("TOOL 2018", "User", 0);
            bInited = true;
        }

        public static void Init(string Cat, int ID)
        {
            
            // Device settings are pushed on every call, even after initialisation; the language
            // is pushed again once LoadDeafaultInfo has read the saved one.
            Device.CsDevManager.iLanguage = (int)InnerLanID;
            Device.CsDevManager.software = SoftwareName;
            Device.CsDevManager.userType = HWType; 
            if (bInited) return;
            Core.System.Init_CSC(Cat, ID);
            RSC_SYS_Folder = CSF.Get(CSFolder.RDS_Media_CS) + "RSC\\SYS\\";
            bInited = true;
            // Order matters. Defaults and language load before the system info so messages use the
            // saved language; the map libraries must exist before UpdateRegStatus can set their
            // state.
            LoadDeafaultInfo();
            Device.CsDevManager.iLanguage = (int)InnerLanID;
            CSF.LoadRecentFiles(); 
  
            InitSysInfo_RSC(false);
            AddMapLibs(); 
            UpdateRegStatus();

        }
        #endregion
        #region Data
        private static void LoadDeafaultInfo()
        {
            try
            {
                string srcFile = CSF.Get(CSFolder.RDS_Media_CS) + "RSC\\SYS\\Sys.DI";
                if (File.Exists(srcFile))
                {
                    _DfSysInfo = (DefaultRSCInfo)CLR.Archive.Load_XMLObj(srcFile, typeof(DefaultRSCInfo));
                    InnerLanID = _DfSysInfo.LanguageID;
                    languageID = _DfSysInfo.LanguageID;
                    // For these map library IDs the text is forced to English while the saved
                    // language stays in InnerLanID.
                    if (_DfSysInfo.MapLibID == "RC2" || _DfSysInfo.MapLibID == "RS2" || _DfSysInfo.MapLibID == "RP2" ||
                      _DfSysInfo.MapLibID == "RU2")
                        languageID = LanguageID.English;
                }
                else
                {
                    // With no Sys.DI the language stays at its English default.
                    _DfSysInfo.AppID = RSCAppID.RS2;
                    _DfSysInfo.MapLibID = null;
                    _DfSysInfo.NapFileName = null;
                }
            }
            catch (Exception exc)
            {
                Show("Error Info:\r\n\r\n" + exc.ToString(), "出错信息:\r\n\r\n" + exc.ToString());
            }
        }

        public static void SaveDeafaultInfo(RSCAppID appID, string mapID, string MapFileName)
        {
            try
            {
                if (_DfSysInfo == null) return;
                _DfSysInfo.AppID = appID;
                _DfSysInfo.MapLibID = mapID;
                _DfSysInfo.NapFileName = MapFileName;
                // Saves InnerLanID, not languageID, so a forced English display never overwrites
                // the user's choice.
                _DfSysInfo.LanguageID = InnerLanID; //Save current language
                CLR.Archive.Save_XMLObj(_DfSysInfo, typeof(DefaultRSCInfo), RSC_SYS_Folder + "Sys.DI");
            }
            catch (Exception exc)
            {
                Show("Error Info:\r\n\r\n" + exc.ToString(), "出错信息:\r\n\r\n" + exc.ToString()); 
            }
        }

        public static RSCAppID GetDeafault_AppID()
        {
            if (_DfSysInfo == null) return RSCAppID.RS2;
            return _DfSysInfo.AppID; 
        }

        public static string GetDeafault_MapID()
        {
            if (_DfSysInfo == null) return "";
            return _DfSysInfo.MapLibID;
        }

        public static string GetDeafault_MapFile()
        {
             if (_DfSysInfo == null) return "";
             return _DfSysInfo.NapFileName;
        }

        public static RSCMapLib Get_MapLib(string MapID, RSCAppID appID, bool bCompete = false)
        {
            // Only three-character IDs are matched; AppID, MapID and bCompete must all agree, and
            // the first match is returned.
            if (MapID == null || MapID.Length != 3) return null; 
            foreach(RSCMapLib rml in _RSC_SysInfo.MapLibs)
            {
                if (rml.AppID != appID) continue; 
                if (!MapID.Equals(rml.MapID)) continue;
                if (rml.bCompete != bCompete) continue; 
                return rml; 
            }
            return null; 
        }

        public static List<RSCMapLib> Get_MapLib_List(RSCAppID appID, bool bCompete = false)
        {
            List<RSCMapLib> all = new List<RSCMapLib>(); 
            foreach (RSCMapLib rml in _RSC_SysInfo.MapLibs)
            {
                if (rml.AppID != appID) continue;
                if (rml.bCompete != bCompete) continue;
                all.Add(rml); 
            }
            return all;
        }

        /// <summary>
        /// Returns -1000 when no maps match. The inner break keeps, for each library, the first map
        /// whose days beat the running best, not the library's maximum. For example, maps with 5
        /// then 40 days left give 5.
        /// </summary>
        private static int GetRegDays_ComputePlatform(RSCAppID appID)
        {
            int days = -1000;
            foreach (RSCMapLib rml in _RSC_SysInfo.MapLibs)
            {
                if (rml.AppID != appID) continue;
                if (rml.bCompete) continue;
                foreach (RSCMap rmap in rml.Maps)
                {
                    DateTime dtL = new DateTime(rmap.DL_Year, rmap.DL_Month, rmap.DL_Day);
                    // TimeSpan.Days truncates toward zero, so a date 12 hours away gives 0.
                    int remainDys = dtL.Subtract(DateTime.Now).Days;
                    if (days < remainDys)
                    {
                        days = remainDys; 
                        break;
                    }
                }
            }
            return days;
        }

        public static RegStatus GetRegStatus_MapLib(string MapID)
        {
            if (MapID == null || MapID.Length != 3) return RegStatus.UnRegistered;
            int days = -1000;
            if (MapID.Equals("RC2")) days = GetRegDays_ComputePlatform(RSCAppID.RS2);
            else if (MapID.Equals("RCP")) days = GetRegDays_ComputePlatform(RSCAppID.RSP);
            else if (MapID.Equals("RCS")) days = GetRegDays_ComputePlatform(RSCAppID.RSS);
            else if (MapID.Equals("RCU")) days = GetRegDays_ComputePlatform(RSCAppID.RSU);
            else  days = CS.Core.System.Get_CSC_DayInfo(MapID + " 8900");
          
            // The NotAdded initial value is always overwritten: negative days give UnRegistered
            // (-1) or OutOfDate, and zero or more gives Registered.
            RegStatus status = RegStatus.NotAdded;
            if (days < 0)
            {
                if (days == -1) status = RegStatus.UnRegistered;
                else status = RegStatus.OutOfDate;
            }
            else status = RegStatus.Registered; 
            return status; 
        }
        /// <summary>
        /// Unlike GetRegStatus_MapLib, this has no length check, and a null MapID throws.
        /// </summary>
        public static int GetRegDays_MapLib(string MapID)
        {
            int iDays = -1000; 
            if (MapID.Equals("RC2")) iDays = GetRegDays_ComputePlatform(RSCAppID.RS2);
            else if (MapID.Equals("RCP")) iDays = GetRegDays_ComputePlatform(RSCAppID.RSP);
            else if (MapID.Equals("RCS")) iDays = GetRegDays_ComputePlatform(RSCAppID.RSS);
             else if (MapID.Equals("RCU")) iDays = GetRegDays_ComputePlatform(RSCAppID.RSU);
            else iDays = CS.Core.System.Get_CSC_DayInfo(MapID + " 8900");
          
            return iDays;
        }
        #endregion
    }
}
