// Stand-in for CBase.LanHelp, the suite's language helper: it only holds the language.
namespace CBase
{
    public static class LanHelp
    {
        public static int iLanguage;
    }
}
