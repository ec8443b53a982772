// Stand-in for CS.Device.CsDevManager, the robot device manager: it only holds what is set.
namespace CS.Device
{
    public static class CsDevManager
    {
        public static int iLanguage;
        public static string software;
        public static string userType;
    }
}
