/*
 * Holds no state; its constructor accepts a ProtosDb and ignores it.
 */
using Mafi.Core.Prototypes;

namespace COIExtended.Tweaks.Downgrader;

public class DowngraderManager {
  public DowngraderManager(ProtosDb protosDb) { }
}
