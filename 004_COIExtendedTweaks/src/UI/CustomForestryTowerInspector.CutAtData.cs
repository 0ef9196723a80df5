/*
 * Gives CutAtData value equality over CutAt and Yield, and builds its hash from the same two
 * fields, so equal values hash alike.
 */
using System;

namespace COIExtended.Tweaks.UI {
    internal partial class CustomForestryTowerInspector {
        private readonly partial struct CutAtData {
            public bool Equals(CutAtData other) {
                return CutAt == other.CutAt && Yield == other.Yield;
            }

            public override int GetHashCode() {
                return HashCode.Combine(CutAt, Yield);
            }
        }
    }
}
