/*
 * Pairs one user setting with a category name and a flag for whether it may change after a new
 * game starts, and stores the three in a binary blob. Serialize writes the category, the flag and
 * the inner setting's type name, then hands the writer to the inner setting. Deserialize reads the
 * same fields in the same order and uses the type name to choose which setting type reads the
 * rest. Equality and hashing cover all three fields.
 */
using System;
using Mafi.Serialization;

namespace COIExtended.Core.UserSettings;

/// <summary>
/// A user setting of any type.
/// </summary>
public readonly struct ModProperty: IModSetting, IEquatable<ModProperty> {
  /// <inheritdoc />
  public string Name => InnerSetting.Name;

  /// <inheritdoc />
  public string Description => InnerSetting.Description;

  /// <summary>
  /// The underlying value.
  /// </summary>
  public IModSetting InnerSetting { get; }

  /// <summary>
  /// The category that the property will be placed under.
  /// </summary>
  public string SettingsCategory { get; }

  /// <summary>
  /// If <see langword="true" />, the property can be changed after creating a new game.
  /// </summary>
  public bool ChangeDuringGame { get; }

  /// <summary>
  /// Deserialize also goes through this constructor, so a stored blank category throws on load.
  /// </summary>
  public ModProperty(IModSetting innerSetting, string settingsCategory, bool changeDuringGame) {
    if (innerSetting == null) {
      throw new ArgumentNullException(nameof(innerSetting));
    }
    if (string.IsNullOrEmpty(settingsCategory)) {
      throw new ArgumentException("SettingsCategory is required.", nameof(settingsCategory));
    }

    InnerSetting = innerSetting;
    SettingsCategory = settingsCategory;
    ChangeDuringGame = changeDuringGame;
  }

  /// <inheritdoc />
  public void Serialize(BlobWriter writer) {
    writer.WriteString(SettingsCategory);
    writer.WriteBool(ChangeDuringGame);
    // Only the short type name is written, without a namespace, and Deserialize matches on it, so
    // renaming a setting type breaks reading blobs already written.
    writer.WriteString(InnerSetting.GetType().Name);
    InnerSetting.Serialize(writer);
  }

  /// <summary>
  /// Deserializes a user setting property from a binary stream.
  /// </summary>
  public static ModProperty Deserialize(BlobReader reader) {
    // Must read in exactly the order Serialize writes.
    string settingsCategory = reader.ReadString();
    bool changeDuringGame = reader.ReadBool();
    string typeName = reader.ReadString();

    // Each new setting type needs its own case here; any other name throws.
    IModSetting innerSetting = typeName switch {
      nameof(ModSettingBool) => ModSettingBool.Deserialize(reader),
      nameof(ModSettingInt) => ModSettingInt.Deserialize(reader),
      nameof(ModSettingFloat) => ModSettingFloat.Deserialize(reader),
      nameof(ModSettingProduct) => ModSettingProduct.Deserialize(reader),
      nameof(ModSettingDropdown) => ModSettingDropdown.Deserialize(reader),
      _ => throw new InvalidOperationException($"Unknown inner setting type: {typeName}")
    };

    return new ModProperty(innerSetting, settingsCategory, changeDuringGame);
  }

  /// <inheritdoc />
  public override bool Equals(object? obj) {
    return obj is ModProperty other && Equals(other);
  }

  /// <inheritdoc />
  public bool Equals(ModProperty other) {
    // Inner settings of different types never compare equal, since each one's Equals needs its own
    // type.
    return InnerSetting.Equals(other.InnerSetting)
           && SettingsCategory == other.SettingsCategory
           && ChangeDuringGame == other.ChangeDuringGame;
  }

  /// <inheritdoc />
  public override int GetHashCode() {
    // The multiply-and-add steps may overflow, and unchecked lets them wrap instead of throwing.
    unchecked {
      int hash = 17;
      hash = hash * 23 + InnerSetting.GetHashCode();
      hash = hash * 23 + (SettingsCategory?.GetHashCode() ?? 0);
      hash = hash * 23 + ChangeDuringGame.GetHashCode();
      return hash;
    }
  }

  public static bool operator ==(ModProperty left, ModProperty right) => left.Equals(right);
  public static bool operator !=(ModProperty left, ModProperty right) => !left.Equals(right);
}
