// Stand-in for the game's localization (not the game's code): strings are kept in English.
namespace Mafi.Localization
{
    public static class Loc
    {
        public static LocStr Str(string id, string enUs, string comment = null) => new LocStr(id, enUs);

        public static LocStr1 Str1(string id, string enUs, string comment) => new LocStr1(id, enUs);

        public static LocStr2 Str2(string id, string enUs, string comment) => new LocStr2(id, enUs);
    }
}
