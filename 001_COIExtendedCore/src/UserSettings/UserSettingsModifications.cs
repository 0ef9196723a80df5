/*
 * An internal class whose only constructor is private and empty.
 */
using Mafi;
using Mafi.Core;

namespace COIExtended.Core.UserSettings;

internal class UserSettingsModifications {
    private UserSettingsModifications() { }
}
