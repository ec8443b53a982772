/*
 * Holds the global state for the GrandPrix tool: the current category and language, a default
 * selection saved to Sys.GPS, and a SysInfo table of six platforms with their maps and
 * registration status. Init must run first. It sets the folders, loads the default info (which
 * sets category and language), builds SysInfo by scanning for map folders, and then computes
 * registration through the core. The platforms array and DefaultSysInfo.MapIDs are both indexed by
 * the GP_AppID value (0 to 5), so most getters expect a real AppID, not None. RegMap and
 * SaveDeafaultInfo change state and refresh the derived category, language and status.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;


namespace CS.Base.Doc
{
    public static class GP_SYS
    {
        #region Variables
        private static string SoftwareName = "CSP";
        private static string UserType = "U1";
        public static string GPVersion = "2.6.7";
        public enum LanguageID 
        {
            None = -1,
            English = 0,
            Chinese = 1 
        };
        
        public enum GP_Status 
        {
            NotAdded = 0 ,
            Added = 1,
            UnRegistered = 2 ,
            Registered= 3 ,
            OutOfDate = 4
        };

        public enum GP_Cat 
        { 
            SC = 0 , 
            FS = 1 ,
            U12 = 2 ,
            U19 = 3
        };

        
        /// <summary>
        /// Read by GetAIString and IsSameAIInterface; Update_Cat_Lan overwrites it from the default
        /// AppID during Init.
        /// </summary>
        public static GP_Cat GP_Category =  GP_Cat.U19 ;
        public static LanguageID languageID = LanguageID.English;
            
      
        /// <summary>
        /// Created with default values so language lookups work before LoadDeafaultInfo; it is
        /// replaced when Sys.GPS is loaded.
        /// </summary>
        static DefaultSysInfo DfSysInfo = new DefaultSysInfo() ;  
        private static bool bInited = false;
        private static SysInfo _SysInfo = null;

        /// <summary>
        /// The values double as indexes into SysInfo.platforms and DefaultSysInfo.MapIDs.
        /// UpdateRegStatus pairs each of the first three with the one three places later.
        /// </summary>
        public enum GP_AppID
        {
            None = -1,
            KS2 = 0,
            KSP = 1,            
            KSS = 2,
            KC2 = 3,
            KCP = 4,   
            KCS = 5
        }

        /// <summary>
        /// All three arrays have 13 entries, and the first entry is the platform's own AppID name.
        /// InitSysInfo_OnePlatform keeps only the IDs whose folder holds a DEF.CFL.
        /// </summary>
        public static string[] MapIDs_FS = new string[]{"KS2","T20",
            "T21","P20","P21","P22","P23","P24","P25","P26","P27",
        "T22","T23"};

          public static string[] MapIDs_U12 = new string[]{"KSP","TP0",
            "TP1","PP0","PP1","PP2","PP3","PP4","PP5","PP6","PP7",
        "TP2","TP3"};

           public static string[] MapIDs_U19 = new string[]{"KSS","TS0",
            "TS1","PS0","PS1","PS2","PS3","PS4","PS5","PS6","PS7",
        "TS2","TS3"};
 
        #endregion

        #region Gets
            
         
     
        
        public class GP_Map
        {
            public string MapVer ;
            public GP_AppID AppID;
            public string PartnerID ;
            public GP_Status Status ;
            public string CFL_Name;
           public  string MapID ;
            public  string Name ;
            public  string NameCN ;
            public int Days = 0;
            /// <summary>
            /// The KC2, KCP and KCS apps always use English; the others follow the core language in
            /// DfSysInfo.
            /// </summary>
            public LanguageID GetLanguage()
            {
                LanguageID retLan;
                if (AppID == GP_AppID.KC2 || AppID == GP_AppID.KCP || AppID == GP_AppID.KCS)
                    retLan = LanguageID.English ;
                else
                {
                    if (DfSysInfo != null) retLan = DfSysInfo.CoreLanID;
                    else retLan = LanguageID.English;
                }
                return retLan;
            }
            /// <summary>
            /// The display name uses NameCN only when it is longer than 2 characters. A suffix
            /// marks the NotAdded, UnRegistered and OutOfDate states, while Added and Registered
            /// get none.
            /// </summary>
            public override string ToString()
            {
                LanguageID lan;
                if (AppID == GP_AppID.KC2 || AppID == GP_AppID.KCP || AppID == GP_AppID.KCS)
                    lan = LanguageID.English;
                else
                {
                    if (DfSysInfo != null) lan = DfSysInfo.CoreLanID;
                    else lan = LanguageID.English;
                }
                string nn = Name ;

                if (NameCN != null && NameCN.Length > 2) nn = GP_SYS.Get(lan, Name, NameCN);
                if (Status == GP_Status.NotAdded)
                    nn += GP_SYS.Get(lan, "(No Platfrom)", "(没平台)");
                if (Status == GP_Status.UnRegistered)
                    nn += GP_SYS.Get(lan, "(Unregistered)", "(未注册)");
                if (Status == GP_Status.OutOfDate)
                    nn += GP_SYS.Get(lan, "(Out of Date)", "(已过期)");

                return nn;
            }
        }

        public class GP_Platform
        {
        
            public GP_AppID AppID;
            public List<GP_Map> Maps = new List<GP_Map>();
            public string PartnerID;         
            public GP_Status Status;
            public string Name = "";
            public string NameCN = "";
           public int Days = 0;

            public override string ToString()
            {
                LanguageID lan;
                if (AppID == GP_AppID.KC2 || AppID == GP_AppID.KCP || AppID == GP_AppID.KCS)
                    lan = LanguageID.English;
                else
                {
                    if (DfSysInfo != null) lan = DfSysInfo.CoreLanID;
                    else lan = LanguageID.English;
                }
                // Reads the version from _SysInfo, so this works only after InitSysInfo has run.
                string nn = Name + "     V" + GP_SYS._SysInfo.GP_Version;

                if (NameCN != null && NameCN.Length > 2) nn = GP_SYS.Get(lan, Name, NameCN) + "     V" + GP_SYS._SysInfo.GP_Version;
                if(Status == GP_Status.NotAdded )
                    nn += GP_SYS.Get(lan, "(No Platfrom)", "(没平台)");
                if (Status == GP_Status.UnRegistered )
                    nn += GP_SYS.Get(lan, "(Unregistered)", "(未注册)");
                if (Status == GP_Status.OutOfDate )
                    nn += GP_SYS.Get(lan, "(Out of Date)", "(已过期)");

                return nn;
            }
        }

        public class DefaultSysInfo
        {
            public LanguageID CoreLanID;
            public GP_AppID AppID;
            /// <summary>
            /// Six slots indexed by GP_AppID, each remembering the last map chosen for that app.
            /// </summary>
            public string[] MapIDs = new string[6];
        }

        public class SysInfo
        {
            public string GP_Version = GP_SYS.GPVersion ;
            /// <summary>
            /// Slot i holds the platform whose AppID is i; it stays null until InitSysInfo fills
            /// it.
            /// </summary>
            public GP_Platform[] platforms = new GP_Platform[6];
            
          
        }


        public static string GetAIString()
        {
            // The enum name is used, e.g. category U19 gives "AI_GP_U19_V2019".
            return "AI_GP_" + GP_Category + "_V2019";
      }


        /// <summary>
        /// Strings shorter than 10 characters are rejected. The FS and SC categories also accept
        /// two fixed SC interface strings; other categories need an exact match with GetAIString.
        /// </summary>
        public static bool IsSameAIInterface(string AIString)
        {
            if (AIString == null || AIString.Length < 10) return false;
            if (GP_Category == GP_Cat.FS || GP_Category==GP_Cat.SC )
            {
                if (AIString.Equals("AI_GP_SC_V2019")) return true;
                if (AIString.Equals("AI_FS_SC_V2019")) return true;
            }
            if (AIString.Equals(GetAIString())) return true;
            
            return false;
        }

        public static SysInfo GetSysInfo()
        {
            return _SysInfo;
        }
       #endregion

        #region Initializiation
     
       public static bool bClrExp = false;
        private static string GP_SYS_Folder;
       private static string GP_SYS_ShortMediaFolder;
        /// <summary>
        /// The order matters. GP_SYS_Folder must be set before LoadDeafaultInfo reads Sys.GPS.
        /// LoadDeafaultInfo sets languageID before it is pushed to LanHelp. InitSysInfo must build
        /// the platforms before UpdateRegStatus reads them.
        /// </summary>
        public static void Init(string User, int ID)
        {
            if (bInited) return;

            
                 CS.Device.CsDevManager.software = GP_SYS.SoftwareName;
            CS.Device.CsDevManager.userType = GP_SYS.UserType;

            CS.Core.System.Init_CSC(User, ID);

            GP_SYS_Folder = CSF.Get(CSFolder.RDS_Media) + @"CS.C\GP\SYS\";
            // A relative form of the system folder, stored in GP_Map.CFL_Name so map paths stay
            // relative to the media root.
            GP_SYS_ShortMediaFolder =@"CS.C\GP\SYS\";

            bInited = true;
            LoadDeafaultInfo();
                       
            CBase.LanHelp.iLanguage=(int)GP_SYS.languageID ;
            CSF.LoadRecentFiles ();
            InitSysInfo();
            UpdateRegStatus();
        }

        public static string GetSysFolder()
        {
            return GP_SYS_Folder;
        }


       /// <summary>
       /// Builds one platform in the NotAdded state and adds a map only for IDs whose folder
       /// contains DEF.CFL. Each map starts UnRegistered, at version 1.0.0, with its ID as both
       /// names. The result replaces the platform slot at index (int)AppID.
       /// </summary>
       private static void InitSysInfo_OnePlatform(GP_AppID AppID, string NameCN, string Name, string[] MapIDs)
        {
            GP_Platform platform = new GP_Platform();
            platform.AppID = AppID;
            platform.NameCN = NameCN;
            platform.Name = Name;
            platform.Days = 0;
            platform.Status = GP_Status.NotAdded;
            
            for (int i = 0; i < MapIDs.Length; i++) 
            {
                if(!File.Exists (GP_SYS_Folder + MapIDs [i] +"\\DEF.CFL") ) continue;               
                GP_Map gm = new GP_Map();
                gm.AppID = AppID ;

                gm.CFL_Name = GP_SYS_ShortMediaFolder + MapIDs[i] + "\\DEF.CFL";
                gm.Days = 0;
                gm.MapID = MapIDs[i];
                
                gm.MapVer = "1.0.0";
                gm.Name = MapIDs[i];
                gm.NameCN = MapIDs[i];
                gm.Status = GP_Status.UnRegistered ;
                
                platform.Maps.Add(gm);

            }

            _SysInfo.platforms[(int)AppID] = platform;
        
        
        }

        /// <summary>
        /// Fills all six slots. The three KC platforms each have a single map ID equal to their own
        /// AppID name.
        /// </summary>
        private static void InitSysInfo()
        {
            _SysInfo = new SysInfo();
            string nameCN = "I - 初级";
            string name = "GrandPrix - I";

            InitSysInfo_OnePlatform(GP_AppID.KS2, nameCN, name, MapIDs_FS);

            nameCN = "II - 中级";
            name = "GrandPrix - II";

            InitSysInfo_OnePlatform(GP_AppID.KSP, nameCN, name, MapIDs_U12);

            nameCN = "III - 高级";
            name = "GrandPrix - III";

            InitSysInfo_OnePlatform(GP_AppID.KSS, nameCN, name, MapIDs_U19);
            
            nameCN = "First Step";
            name = "First Step";
            string[] kcMapIDs = new string[]{"KC2" };

            InitSysInfo_OnePlatform(GP_AppID.KC2, nameCN, name, kcMapIDs);

            nameCN = "U12";
            name = "U12";
             kcMapIDs = new string[]{"KCP" };

            InitSysInfo_OnePlatform(GP_AppID.KCP, nameCN, name, kcMapIDs);

            nameCN = "U19";
            name = "U19";
             kcMapIDs = new string[]{"KCS" };

            InitSysInfo_OnePlatform(GP_AppID.KCS, nameCN, name, kcMapIDs);

   
        }
        #endregion

        #region Platform Info
        /// <summary>
        /// Returns the core registration key for a 3-character ID. Four IDs return null, meaning
        /// they have no key.
        /// </summary>
        public static string GetRegStr(string ID)
        {
            if (ID == null || ID.Length != 3) return null;

            if (ID.Equals("EXP") || ID.Equals("P21") || ID.Equals("PP1") || ID.Equals("PS1")  ) 
                return  null ;
            // For the KC IDs, pid 0 to 2 selects platforms[0..2] (KS2, KSP, KSS). The map with the
            // most days left replaces ID, and ties keep the earlier map. Example: PP0 with 5 days
            // and TP0 with 30 gives "TP0 8900". If every map reports below 0, ID stays unchanged.
            if(ID.Equals("KC2"  ) || ID.Equals("KCP" ) || ID.Equals("KCS" )  )
            {
                 int pid = 0 ;
                if (ID.Equals("KCP")) pid = 1;
                if (ID.Equals("KCS")) pid = 2;

                int maxDay = -1;
                int retDay = -1;
                foreach (GP_Map gp in _SysInfo.platforms[pid].Maps)
                {
                    retDay = CS.Core.System.Get_CSC_DayInfo(gp.MapID + " 8900");
                    if (maxDay < retDay)
                    {
                        maxDay = retDay;
                        ID = gp.MapID;
                    }
                   
                }

            }
            return ID + " 8900";

        }
        
        /// <summary>
        /// Uses the same best-map choice as GetRegStr for the KC IDs, then asks the core for its
        /// registration text only when the chosen day count is 0 or more.
        /// </summary>
        public static string GetRegInfo(string ID)
        {
            if (ID == null || ID.Length != 3) return "UnRegistered";
            int retDay = -1;
            if (ID.Equals("KC2") || ID.Equals("KCP") || ID.Equals("KCS"))
            {
                int pid = 0;
                if (ID.Equals("KCP")) pid = 1;
                if (ID.Equals("KCS")) pid = 2;

                int maxDay = -1;
                foreach (GP_Map gp in _SysInfo.platforms[pid].Maps)
                {
                    retDay = CS.Core.System.Get_CSC_DayInfo(gp.MapID + " 8900");
                    
                    if (maxDay < retDay)
                    {
                        maxDay = retDay;
                        ID = gp.MapID;
                    }

                }
                retDay = maxDay;
            }
            else
            {
                // These four IDs report Registered without asking the core.
                if (ID.Equals("EXP") || ID.Equals("P21") || ID.Equals("PP1") || ID.Equals("PS1"))
                    return "Registered";
                retDay = CS.Core.System.Get_CSC_DayInfo(ID + " 8900");
                
            }
            if (retDay >= 0)
                return CS.Core.System.Get_CSC_RegInfo(ID + " 8900");
            return "UnRegistered";
        }


        /// <summary>
        /// Maps the core day count to a status: 0 or more is Registered, -2 is OutOfDate, and any
        /// other negative value is UnRegistered. For the three fixed IDs, RegDays is left
        /// untouched.
        /// </summary>
        private static GP_Status CheckRegByString(string ID,ref int RegDays)
        {
            if (ID == null || ID.Length != 3) return GP_Status.UnRegistered;
            if (ID.Equals("P21") || ID.Equals("PP1") || ID.Equals("PS1")) return GP_Status.Registered;
            int retCode = CS.Core.System.Get_CSC_DayInfo(ID + " 8900");
          
            RegDays = retCode ;
            if (RegDays < 0) 
            {
                if (RegDays == -2) return GP_Status.OutOfDate ;
                return GP_Status.UnRegistered ;
            }

            return GP_Status.Registered;

        }

        /// <summary>
        /// For i = 0 to 2, platforms[i] and platforms[i+3] (held in u12) are updated together. When
        /// the first has no maps, both become NotAdded. Otherwise both become Added, each matching
        /// map gets its status and days, and the largest day count is copied to the paired
        /// platform.
        /// </summary>
        public static void UpdateRegStatus()
        {

            for (int i = 0; i < 3; i++)
            {
                GP_Platform fs = _SysInfo.platforms[i];
                GP_Platform u12 = _SysInfo.platforms[i+3 ];



                if (fs == null) continue;
                if (fs.Maps == null || fs.Maps.Count <= 0)
                {
                    fs.Status = GP_Status.NotAdded ;
                    u12.Status = GP_Status.NotAdded;
                    continue;
                }


                fs.Status = GP_Status.Added ;

                u12.Status = GP_Status.Added;

                fs.Days = 100;
                int maxDay=-1;
                foreach (GP_Map map in fs.Maps)
                {
                    // Skips maps of another app or without a 3-character ID, so those keep their
                    // status from InitSysInfo_OnePlatform.
                    if (map.AppID != fs.AppID) continue;
                    if (map.MapID == null || map.MapID.Length != 3)
                    {
                        continue;
                    }
                    map.Status = CheckRegByString(map.MapID,ref map.Days);
                    if (maxDay < map.Days) maxDay = map.Days;
                    
                }

                u12.Days = maxDay;
                // A paired platform without maps is NotAdded, with Days set to -100 so it ranks
                // below any real count.
                if (u12.Maps == null || u12.Maps.Count == 0)
                {
                    u12.Status = GP_Status.NotAdded;
                    u12.Days = -100;
                    
                }

                
            }
        }

       


        /// <summary>
        /// The first map whose ID matches decides the result, and OutOfDate is reported as
        /// UnRegistered. An unknown ID or an AppID of None also gives UnRegistered.
        /// </summary>
        public static GP_Status GetPackageStatus(GP_AppID gpAppID , string MapID)
        {
            if (gpAppID == GP_AppID .None ) return GP_Status.UnRegistered;
            GP_Platform gp = _SysInfo.platforms[(int)(gpAppID)];

            foreach (GP_Map map in gp.Maps)
            {
                if (map.MapID == null) continue;
                if (!map.MapID.Equals(MapID))
                {
                    continue;
                }
                if (map.Status == GP_Status.Registered) return GP_Status.Registered;
                return GP_Status.UnRegistered;
            }
            return GP_Status.UnRegistered;
        }

        public static int GetPackageDays(GP_AppID gpAppID, string MapID)
        {
            // These three IDs always report 999 days, whatever the AppID and without looking up a
            // map.
            if (MapID != null && (MapID.Equals("P21") || MapID.Equals("PP1") || MapID.Equals("PS1"))) return 999;

            if (gpAppID == GP_AppID.None) return -1;
            GP_Platform gp = _SysInfo.platforms[(int)(gpAppID)];

            foreach (GP_Map map in gp.Maps)
            {
                if (map.MapID == null) continue;
                if (!map.MapID.Equals(MapID))
                {
                    continue;
                }
                if (map.Status == GP_Status.Registered) return map.Days;
                return -1;
            }
            return -1;
        }

        /// <summary>
        /// Expects an AppID from KS2 to KCS, because it indexes platforms directly. Any status
        /// other than Registered is returned as UnRegistered.
        /// </summary>
        public static GP_Status GetPlatformStatus(GP_AppID gpAppID)
        {
            GP_Status gs = _SysInfo.platforms[(int)(gpAppID)].Status;
            if (gs == GP_Status.Registered ) return GP_Status.Registered ;
            return GP_Status.UnRegistered;
        }

        public static int GetPlatformDays(GP_AppID gpAppID)
        {
            int gd = _SysInfo.platforms[(int)(gpAppID)].Days;

            return gd;
        }



        /// <summary>
        /// Registers one map through the core and then recomputes every platform's status. AppIDs
        /// of KCP or later (KCP, KCS) are ignored.
        /// </summary>
        public static void RegMap(ref GP_Map gpMap)
        {
            if (gpMap == null) return;
            if (gpMap.AppID >= GP_AppID.KCP) return;

            // When more than 3 days remain on a valid registration, the user must confirm with Yes
            // before the period is replaced; any other answer cancels.
            if (gpMap.Days > 3 && gpMap.Status == GP_Status.Registered)
            {

                if(GP_SYS.Show (
                    "The current registration is still valid for " + gpMap.Days  +" days. If you continue to register, the expiration date will be updated with current Serial No.",
                    "当前注册还有" + gpMap.Days  +"天有效期。如果继续注册，有效期将根据当前签序列号更新。",
                    RscSYS.Get("Continue Registration?","继续注册?"), MessageBoxButtons.YesNo) != DialogResult.Yes) return ;
            }
                             


            
            int rt = CS.Core.System.Reg_CSC(gpMap.MapID + " 8900");
             UpdateRegStatus();


            return ;
        }


        
        #endregion

        #region Language
        /// <summary>
        /// Only Chinese picks the second string; English and None both give the English one.
        /// </summary>
        public static string Get(string EnStr, string CnString)
        {
            if (languageID == LanguageID.Chinese) return CnString;
            return EnStr;
        }
        public static string Get(LanguageID lan, string EnStr, string CnString)
        {
            if (lan == LanguageID.Chinese) return CnString;
            return EnStr;
        }
        #endregion Language

        #region Show Messages

        public static DialogResult Show(string EnStr, string CnString)
        {

            if (languageID == LanguageID.Chinese)
                return MessageBox.Show(CnString);
            return MessageBox.Show( EnStr);
            
        }

        public static DialogResult Show(string EnStr, string CnString, string caption, MessageBoxButtons bt)
        {

            if (languageID == LanguageID.Chinese)
                return MessageBox.Show(CnString, caption, bt);
            return MessageBox.Show(EnStr, caption, bt);
            
        }



        #endregion




        public static LanguageID GetCoreLanID()
        {
            if (DfSysInfo != null) return DfSysInfo.CoreLanID ;
            return GP_SYS.LanguageID.English ;
        }

        /// <summary>
        /// Forces the FS category and the core language, and sets KS2 as the default app in memory
        /// only, without saving Sys.GPS.
        /// </summary>
        public static void Update_Cat_Lan_ForEXP()
        {
            GP_Category  = GP_Cat.FS ;
            languageID = DfSysInfo.CoreLanID;
            DfSysInfo.AppID = GP_AppID.KS2;
        }
        /// <summary>
        /// Any AppID not listed, including None, falls back to FS. The language is taken from
        /// DfSysInfo.AppID rather than the argument; both callers have made them equal by the time
        /// this runs.
        /// </summary>
        private static void Update_Cat_Lan(GP_AppID appID)
        {
            GP_Category = GP_Cat.FS;
            if (appID == GP_AppID.KC2 || appID == GP_AppID.KS2) GP_Category = GP_Cat.FS;
            if (appID == GP_AppID.KSP || appID == GP_AppID.KCP) GP_Category = GP_Cat.U12;
            if (appID == GP_AppID.KSS || appID == GP_AppID.KCS) GP_Category = GP_Cat.U19;
            if (DfSysInfo.AppID == GP_AppID.KC2 || DfSysInfo.AppID == GP_AppID.KCP || DfSysInfo.AppID == GP_AppID.KCS) 
                languageID = LanguageID.English;
            else
                languageID = DfSysInfo.CoreLanID;
        }

        #region Load/Save Info File
        /// <summary>
        /// Without Sys.GPS, no default app is chosen, and each MapIDs slot gets its own app's name.
        /// In both cases the category and language are then derived. Errors are logged and shown
        /// with the full exception text.
        /// </summary>
        private static void LoadDeafaultInfo()
        {
            try 
            {
                if (File.Exists(GP_SYS_Folder + "Sys.GPS"))
                {
                    DfSysInfo = (DefaultSysInfo)
                        CLR.Archive.Load_XMLObj(GetSysFolder() + "Sys.GPS", typeof(DefaultSysInfo));
                }
                else
                {
                    DfSysInfo.AppID = GP_AppID.None;
                    DfSysInfo.MapIDs[0] = "KS2";
                    DfSysInfo.MapIDs[1] = "KSP";
                    DfSysInfo.MapIDs[2] = "KSS";
                    DfSysInfo.MapIDs[3] = "KC2";
                    DfSysInfo.MapIDs[4] = "KCP";
                    DfSysInfo.MapIDs[5] = "KCS";
                }
                Update_Cat_Lan(DfSysInfo.AppID);
            }
            catch (Exception e) 
            {
                CSF.Log(e.Message);
                RscSYS.Show("Error Info:\r\n\r\n" + e.ToString(), "出错信息:\r\n\r\n" + e.ToString());
            }



        }


        /// <summary>
        /// Records appID as the default and mapID in that app's slot, writes Sys.GPS, and then
        /// updates the category and language. Failures are logged and shown instead of thrown.
        /// </summary>
        public static void SaveDeafaultInfo(GP_AppID appID, string mapID)
        {
            try
            {
                if (DfSysInfo == null) return;
                DfSysInfo.AppID = appID;
                DfSysInfo.MapIDs[(int)appID] = mapID;
                CLR.Archive.Save_XMLObj(DfSysInfo, typeof(DefaultSysInfo), GP_SYS_Folder + "Sys.GPS");
                Update_Cat_Lan(appID);

            }
            catch (Exception e)
            {
                CSF.Log(e.Message);
                RscSYS.Show("Error Info:\r\n\r\n" + e.ToString(), "出错信息:\r\n\r\n" + e.ToString());
            }
        }

        public static GP_AppID GetDeafault_AppID()
        {
            if (DfSysInfo == null) return GP_AppID.None;
            return DfSysInfo.AppID;

        }

        /// <summary>
        /// Indexes MapIDs by appID, so None is not a valid argument here.
        /// </summary>
        public static string GetDeafault_MapID(GP_AppID appID)
        {
            if (DfSysInfo == null) return "";
            return DfSysInfo.MapIDs[(int)(appID)];  

        }
        #endregion Load/Save Info

        /// <summary>
        /// An alternative start-up that shares bInited with Init. It skips the folders, default
        /// info and SysInfo, so platform lookups have nothing to read afterwards.
        /// </summary>
        public static void InitTool()
        {
            if (bInited) return;
            CS.Core.System.Init("TOOL 2018", "User", 0);
            bInited = true;
        }

    }
}
