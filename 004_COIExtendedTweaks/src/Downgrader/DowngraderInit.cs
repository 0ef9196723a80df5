using Mafi.Core.Mods;

namespace COIExtended.Tweaks.Downgrader;

/// <summary>
///     Used to indirectly resolve dependecy to <see cref="Mafi.Core.Prototypes.ProtosDb"/>
///     registered in earlier phase.
/// </summary>
internal class DowngraderInit : IModData {
  /// <summary>
  /// Adds no prototypes; the method body registers nothing at all.
  /// </summary>
  public void RegisterData(ProtoRegistrator registrator) { }
}
