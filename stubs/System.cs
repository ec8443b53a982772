// Stand-in for CS.Core.System, the suite's core, which can't be had here. It gives the suite's
// folders under one RDS root: the environment variable RDS_FOLDER, else the current directory.
// Its registration side is a licence server: this stand-in always refuses.
namespace CS.Core
{
    public static class System
    {
        private static string Cat = "";

        public static string Init(string Platform, string User, int ID)
        {
            Cat = User;
            return null;
        }

        public static void Init_CSC(string User, int ID)
        {
            Cat = User;
        }

        /// <summary>
        /// Backslash-separated and ending in a backslash, as every caller appends to it.
        /// </summary>
        public static string GetCSFolder(int fd)
        {
            string root = global::System.Environment.GetEnvironmentVariable("RDS_FOLDER");
            if (string.IsNullOrEmpty(root)) root = global::System.Environment.CurrentDirectory;
            root = root.Replace('/', '\\').TrimEnd('\\') + "\\";
            string media = root + "store\\media\\";
            switch (fd)
            {
                case 0: return root;
                case 1: return root + "bin\\";
                case 2: return media;
                case 3: return media + "CS.C\\";
                case 4: return media + "CS.C\\" + Cat + "\\";
                case 5: return root + "CS.C\\";
                case 6: return root + "CS.C\\System\\";
                case 7: return root + "CS.C\\User\\";
                case 8: return root + "CS.C\\User\\" + Cat + "\\";
            }
            return null;
        }

        public static int Get_CSC_DayInfo(string key)
        {
            return -1;
        }

        public static int Reg_CSC(string key)
        {
            return -1;
        }

        public static string Get_CSC_RegInfo(string key)
        {
            return "UnRegistered";
        }
    }
}
