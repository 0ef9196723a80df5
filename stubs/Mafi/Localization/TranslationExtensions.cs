// Stand-in for the game's localization (not the game's code).
namespace Mafi.Localization
{
    public static class TranslationExtensions
    {
        /// <summary>A text shown as it is, without translation.</summary>
        public static LocStrFormatted AsLoc(this string text) => new LocStrFormatted(text);

        /// <summary>The text followed by a colon (a label before a value).</summary>
        public static LocStrFormatted AppendColon(this LocStrFormatted text) => new LocStrFormatted(text.Value + ":");

        public static LocStrFormatted AppendColon(this LocStr text) => new LocStrFormatted(text.TranslatedString + ":");

        /// <summary>A text not translated yet, shown as it is.</summary>
        public static LocStrFormatted ToDoLoc(this string text) => new LocStrFormatted(text);

        /// <summary>A number shown as a text.</summary>
        public static LocStrFormatted ToLocCached(this int value) => new LocStrFormatted(value.ToString(System.Globalization.CultureInfo.InvariantCulture));
    }
}
