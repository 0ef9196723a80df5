// Stand-in for the game's UI (not the game's code): the items a proto picker shows.
using System;
using Mafi.Core.Entities.Dynamic;
using Mafi.Localization;
using Mafi.Unity.UiToolkit.Component;
using Mafi.Unity.UiToolkit.Library;

namespace Mafi.Unity.Ui.Library
{
    public static class ProtoPickerFactories
    {
        /// <summary>A vehicle shown as a button with its name.</summary>
        public static readonly Func<DrivingEntityProto, Button> VehicleFactory = proto => new ButtonText(new LocStrFormatted(proto.Strings.Name.ToString()));
    }
}
