// Stand-in for CLR.Archive, the suite's archive and log library, which can't be had here.
// Object files are read and written as XML with XmlSerializer; it creates no folders.
using System;
using System.IO;
using System.Xml.Serialization;

namespace CLR
{
    public static class Archive
    {
        public static object Load_XMLObj(string file, Type t)
        {
            return LoadObj(file, t, GetMap());
        }

        public static void Save_XMLObj(object o, Type t, string file)
        {
            using (FileStream fs = File.Create(file))
                new XmlSerializer(t).Serialize(fs, o);
        }

        /// <summary>
        /// Reads Sys.SI and DEF.ML, which are kept in the same XML form as the other object files.
        /// </summary>
        public static object LoadObj(string file, Type t, XmlAttributeOverrides map)
        {
            using (FileStream fs = File.OpenRead(file))
                return new XmlSerializer(t, map).Deserialize(fs);
        }

        public static XmlAttributeOverrides GetMap()
        {
            return new XmlAttributeOverrides();
        }

        public static void Log(string info)
        {
            Console.Error.WriteLine(info);
        }
    }
}
