// Stand-in for the game's localization (not the game's code): texts made at run time keep their
// English text.
namespace Mafi.Localization
{
    public static class LocalizationManager
    {
        public static bool IgnoringDuplicates { get; private set; }

        /// <summary>The culture numbers are shown in; the stand-in's is the invariant one.</summary>
        public static System.Globalization.CultureInfo CurrentCultureInfo => System.Globalization.CultureInfo.InvariantCulture;

        public static void IgnoreDuplicates() => IgnoringDuplicates = true;

        public static LocStr CreateAlreadyLocalizedStr(string id, string text) => new LocStr(id, text);

        public static LocStr CreateAlreadyLocalizedFormatted(string id, LocStrFormatted text) => new LocStr(id, text.Value);
    }
}
