using System.Text;

namespace COIExtended.Core.UserInterface
{
    /// <summary>
    /// Labels for the mod settings, made from the ids they are stored under (Ids.Settings).
    /// </summary>
    public static class ModSettingIdExtensions
    {
        /// <summary>
        /// Splits a PascalCase id into words: "FlatConveyorBeltT1Throughput" gives
        /// "Flat Conveyor Belt T1 Throughput". Digits stay with the letter before them.
        /// </summary>
        public static string FromModSettingId(this string settingId)
        {
            var label = new StringBuilder(settingId.Length + 8);
            for (int i = 0; i < settingId.Length; i++)
            {
                char c = settingId[i];
                if (i > 0 && char.IsUpper(c) && (char.IsLower(settingId[i - 1]) || char.IsDigit(settingId[i - 1])
                    || (i + 1 < settingId.Length && char.IsLower(settingId[i + 1]))))
                    label.Append(' ');
                label.Append(c);
            }
            return label.ToString();
        }
    }
}
