// Example: sets up the Rescue and GrandPrix editions in the RDS folder that RDS_FOLDER names, adds
// the files given on the command line to the recent SMP list, saves it and prints what it found.
using System;
using CS.Base.Doc;

namespace CS.Base.Doc.Example
{
    static class Program
    {
        static void Main(string[] args)
        {
            RscSYS.Init("RSC", 0);
            GP_SYS.Init("GP", 0);
            foreach (string file in args) CSF.AddRecentFile_SMPFile(file);
            CSF.SaveRecentFiles();

            Console.WriteLine("Rescue platforms:");
            foreach (RscSYS.RSCPlatform p in RscSYS.getSI().platforms) Console.WriteLine("  " + p);
            Console.WriteLine("Rescue map libraries:");
            foreach (RscSYS.RSCMapLib lib in RscSYS.getSI().MapLibs) Console.WriteLine("  " + lib.MapID + ": " + lib);
            Console.WriteLine("GrandPrix platforms:");
            foreach (GP_SYS.GP_Platform p in GP_SYS.GetSysInfo().platforms)
            {
                Console.WriteLine("  " + p);
                foreach (GP_SYS.GP_Map m in p.Maps) Console.WriteLine("    " + m);
            }
            Console.WriteLine("Recent SMP files:");
            foreach (string f in CSF.GetRecentSMPFiles()) Console.WriteLine("  " + f);
        }
    }
}
