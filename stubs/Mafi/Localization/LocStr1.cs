// Stand-in for the game's localization (not the game's code): a text with one argument ({0}).
namespace Mafi.Localization
{
    public readonly struct LocStr1
    {
        public readonly string Id;
        public readonly string TranslatedString;

        public LocStr1(string id, string translatedString)
        {
            Id = id;
            TranslatedString = translatedString;
        }

        public LocStrFormatted Format(object arg) => new LocStrFormatted(string.Format(TranslatedString, arg));

        /// <summary>With the number that picks the plural form (the stand-in keeps one, English form).</summary>
        public LocStrFormatted Format(object arg, object pluralCount) => Format(arg);

        public override string ToString() => TranslatedString ?? "";
    }
}
