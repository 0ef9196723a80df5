// Stand-in for the game's localization (not the game's code).
namespace Mafi.Localization
{
    public static class TranslationExtensions
    {
        /// <summary>A text shown as it is, without translation.</summary>
        public static LocStrFormatted AsLoc(this string text) => new LocStrFormatted(text);
    }
}
