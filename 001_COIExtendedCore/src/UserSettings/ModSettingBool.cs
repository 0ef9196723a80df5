using System;
using Mafi.Serialization;

namespace COIExtended.Core.UserSettings;

/// <summary>
/// An enabled/disabled setting.
/// </summary>
public readonly struct ModSettingBool: IModSetting, IEquatable<ModSettingBool> {
  /// <inheritdoc />
  public string Name { get; }

  /// <inheritdoc />
  public string Description { get; }

  /// <summary>
  /// The setting's value.
  /// </summary>
  public bool Value { get; }

  /// <summary>
  /// Only the name is required. A null description is stored as empty, so Serialize and Equals
  /// always get a string.
  /// </summary>
  public ModSettingBool(string settingName, string description, bool defaultValue) {
    if (string.IsNullOrEmpty(settingName)) {
      throw new ArgumentException("Name is required.");
    }

    Name = settingName;
    Description = description ?? string.Empty;
    Value = defaultValue;
  }

  /// <summary>
  /// Creates a new instance of <see cref="ModSettingBool" /> with the new value.
  /// <para>The original instance is not modified.</para>
  /// </summary>
  public ModSettingBool SetValue(bool newValue) {
    return new ModSettingBool(Name, Description, newValue);
  }

  /// <inheritdoc />
  public void Serialize(BlobWriter writer) {
    writer.WriteString(Name);
    writer.WriteString(Description);
    writer.WriteBool(Value);
  }

  /// <summary>
  /// Deserializes a setting from a binary stream.
  /// </summary>
  public static ModSettingBool Deserialize(BlobReader reader) {
    // The saved current value is passed as defaultValue, so it becomes Value again.
    return new ModSettingBool(
      settingName: reader.ReadString(),
      description: reader.ReadString(),
      defaultValue: reader.ReadBool());
  }

  /// <inheritdoc />
  public override bool Equals(object? obj) {
    return obj is ModSettingBool other && Equals(other);
  }

  /// <inheritdoc />
  public bool Equals(ModSettingBool other) {
    // Description counts too, so settings that differ only in text are not equal.
    return Name == other.Name
           && Description == other.Description
           && Value == other.Value;
  }

  /// <inheritdoc />
  public override int GetHashCode() {
    // unchecked lets the multiply-add wrap on overflow instead of throwing in a checked build.
    unchecked {
      int hash = 17;
      hash = hash * 23 + (Name?.GetHashCode() ?? 0);
      hash = hash * 23 + (Description?.GetHashCode() ?? 0);
      hash = hash * 23 + Value.GetHashCode();
      return hash;
    }
  }

  public static bool operator ==(ModSettingBool left, ModSettingBool right) => left.Equals(right);
  public static bool operator !=(ModSettingBool left, ModSettingBool right) => !left.Equals(right);
}
