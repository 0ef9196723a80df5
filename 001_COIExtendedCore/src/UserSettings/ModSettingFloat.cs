using System;
using Mafi;
using Mafi.Serialization;

namespace COIExtended.Core.UserSettings;

/// <summary>
/// A setting that represents a <see langword="float" /> value.
/// </summary>
public readonly struct ModSettingFloat: IModSetting, IEquatable<ModSettingFloat> {
  /// <inheritdoc />
  public string Name { get; }

  /// <inheritdoc />
  public string Description { get; }

  /// <summary>
  /// The setting's value.
  /// </summary>
  public float Value { get; }

  /// <summary>
  /// The minimum value.
  /// </summary>
  public float MinValue { get; }

  /// <summary>
  /// The maximum value.
  /// </summary>
  public float MaxValue { get; }

  /// <summary>
  /// Indicates whether the value has a range defined.
  /// </summary>
  public bool HasRange => !float.IsNegativeInfinity(MinValue) || !float.IsPositiveInfinity(MaxValue);

  /// <summary>
  /// Initializes a new instance of the <see cref="ModSettingFloat" /> struct.
  /// </summary>
  /// <exception cref="ArgumentException"><paramref name="minValue" /> is larger than <paramref name="maxValue" />.</exception>
  public ModSettingFloat(
    string settingName,
    string description,
    float defaultValue,
    float minValue = float.NegativeInfinity,
    float maxValue = float.PositiveInfinity) {
    // Name is required. A null description is stored as empty.
    if (string.IsNullOrEmpty(settingName)) {
      throw new ArgumentException("Name is required.");
    }

    // Equal bounds are allowed and pin the value to that single number.
    if (minValue > maxValue) {
      throw new ArgumentException("MinValue must be <= MaxValue.");
    }

    Name = settingName;
    Description = description ?? string.Empty;
    // Out-of-range defaults are clamped, not rejected: with a range of 0..1, SetValue(1.5f) yields
    // 1.
    Value = MafiMath.Clamp(defaultValue, minValue, maxValue);
    MinValue = minValue;
    MaxValue = maxValue;
  }

  /// <summary>
  /// Creates a new instance of <see cref="ModSettingFloat" /> with the new value.
  /// <para>The original instance is not modified.</para>
  /// </summary>
  public ModSettingFloat SetValue(float newValue) {
    return new ModSettingFloat(Name, Description, newValue, MinValue, MaxValue);
  }

  /// <inheritdoc />
  public void Serialize(BlobWriter writer) {
    writer.WriteString(Name);
    writer.WriteString(Description);
    writer.WriteFloat(Value);
    // Without a range, both bounds are infinities; they are omitted here and Deserialize restores
    // them from its defaults. A range with only one finite bound still writes both.
    writer.WriteBool(HasRange);
    if (HasRange) {
      writer.WriteFloat(MinValue);
      writer.WriteFloat(MaxValue);
    }
  }

  /// <summary>
  /// Deserializes a setting from a binary stream.
  /// </summary>
  public static ModSettingFloat Deserialize(BlobReader reader) {
    string name = reader.ReadString();
    string description = reader.ReadString();
    float defaultValue = reader.ReadFloat();
    bool hasRange = reader.ReadBool();

    // Arguments are evaluated left to right, so min is read before max, matching the write order.
    return new ModSettingFloat(
      name,
      description,
      defaultValue,
      hasRange ? reader.ReadFloat() : float.NegativeInfinity,
      hasRange ? reader.ReadFloat() : float.PositiveInfinity);
  }

  /// <inheritdoc />
  public override bool Equals(object? obj) {
    return obj is ModSettingFloat other && Equals(other);
  }

  /// <inheritdoc />
  public bool Equals(ModSettingFloat other) {
    // Comparison uses ==, under which NaN never equals itself.
    return Name == other.Name
           && Description == other.Description
           && Value == other.Value
           && MinValue == other.MinValue
           && MaxValue == other.MaxValue;
  }

  /// <inheritdoc />
  public override int GetHashCode() {
    unchecked {
      int hash = 17;
      hash = hash * 23 + (Name?.GetHashCode() ?? 0);
      hash = hash * 23 + (Description?.GetHashCode() ?? 0);
      hash = hash * 23 + Value.GetHashCode();
      hash = hash * 23 + MinValue.GetHashCode();
      hash = hash * 23 + MaxValue.GetHashCode();
      return hash;
    }
  }

  public static bool operator ==(ModSettingFloat left, ModSettingFloat right) => left.Equals(right);
  public static bool operator !=(ModSettingFloat left, ModSettingFloat right) => !left.Equals(right);
}
