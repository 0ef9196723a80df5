// Stand-in for the game's UI (not the game's code): the button that sets a storage's fill alerts.
using Mafi.Core.Entities;
using Mafi.Unity.Ui.Library.Inspectors;
using Mafi.Unity.UiToolkit.Library;

namespace Mafi.Unity.Ui.Library
{
    public static class StorageAlertUi
    {
        public static ButtonIcon CreateStorageAlertBtn<T>(BaseInspector<T> inspector) where T : class, IEntity
            => new ButtonIcon("Assets/Unity/UserInterface/General/Alert.svg");
    }
}
