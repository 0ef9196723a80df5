namespace COIExtended.Tweaks.Extensions;

internal static class ModExtensions {
  /// <summary>
  ///     Generates an array of evenly spaced tier distances up to the longest connection.
  ///     The array will contain 5 elements, when the last element is the longest connection,
  ///     and the first element are 1/5 of the longest connection. Meaning that for longest
  ///     connection e.g. 1000, the array will be [200, 400, 600, 800, 1000].
  /// </summary>
  /// <param name="longestConnection">
  ///     The longest connection.
  /// </param>
  public static int[] GetTierDistances(int longestConnection) {
    var distances = new int[5];

    for (int i = 1; i <= distances.Length; i++) {
      // The division runs first and drops the remainder. For example, 1003 gives [200, 400, 600,
      // 800, 1000], and any value below 5 gives all zeros.
      distances[i - 1] = (longestConnection / 5) * i;
    }

    return distances;
  }
}
