using System;
using System.Xml.Serialization;
using System.Reflection.Emit;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Microsoft.Win32;
using System.Runtime.CompilerServices;

namespace CS.Base.Doc
{
    #region Defines
    /// <summary>
    /// The values are indexes for CSF.Get; CSFolder_End marks the count of folders and is not a
    /// folder itself.
    /// </summary>
    public enum CSFolder
    {
        RDS = 0,
        RDS_Bin = 1,
        RDS_Media = 2, 
        RDS_Media_CS = 3, 
        RDS_Media_CS_Cat = 4, 
        CSF = 5,
        CS_System = 6,
        CS_User = 7,
        CS_User_Cat = 8,
        CSFolder_End = 9
    }

    public enum CSPlatform { Rescue = 1, Dance = 2, Math = 3, SDT = 4, ITravel = 5, CC5 = 6, LOGISTICS = 7}

    public enum SerializedFormat
    {
        Binary,
        Document
    }
    #endregion
}
