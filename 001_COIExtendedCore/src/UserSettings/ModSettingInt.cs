using System;
using Mafi;
using Mafi.Serialization;

namespace COIExtended.Core.UserSettings;

/// <summary>
/// A setting that represents an <see langword="int" /> value.
/// </summary>
public readonly struct ModSettingInt: IModSetting, IEquatable<ModSettingInt> {
  /// <inheritdoc />
  public string Name { get; }

  /// <inheritdoc />
  public string Description { get; }

  /// <summary>
  /// The setting's value.
  /// </summary>
  public int Value { get; }

  /// <summary>
  /// The minimum value.
  /// </summary>
  public int MinValue { get; }

  /// <summary>
  /// The maximum value.
  /// </summary>
  public int MaxValue { get; }

  /// <summary>
  /// Indicates whether the value has a range defined.
  /// </summary>
  public bool HasRange => MinValue != int.MinValue || MaxValue != int.MaxValue;

  /// <summary>
  /// Initializes a new instance of the <see cref="ModSettingInt" /> struct.
  /// </summary>
  /// <exception cref="ArgumentException"><paramref name="minValue" /> is larger than <paramref name="maxValue" />.</exception>
  public ModSettingInt(
    string settingName,
    string description,
    int defaultValue,
    int minValue = int.MinValue,
    int maxValue = int.MaxValue) {
    // Name is required. A null description becomes empty.
    if (string.IsNullOrEmpty(settingName)) {
      throw new ArgumentException("Name is required.");
    }

    // minValue equal to maxValue is allowed and fixes the value.
    if (minValue > maxValue) {
      throw new ArgumentException("MinValue must be <= MaxValue.");
    }

    Name = settingName;
    Description = description ?? string.Empty;
    // The value is clamped into the range: with 1..10, a default of 0 becomes 1 and SetValue(50)
    // becomes 10.
    Value = MafiMath.Clamp(defaultValue, minValue, maxValue);
    MinValue = minValue;
    MaxValue = maxValue;
  }

  /// <summary>
  /// Creates a new instance of <see cref="ModSettingInt" /> with the new value.
  /// <para>The original instance is not modified.</para>
  /// </summary>
  public ModSettingInt SetValue(int newValue) {
    return new ModSettingInt(Name, Description, newValue, MinValue, MaxValue);
  }

  /// <inheritdoc />
  public void Serialize(BlobWriter writer) {
    writer.WriteString(Name);
    writer.WriteString(Description);
    writer.WriteInt(Value);
    // An unbounded setting uses int.MinValue and int.MaxValue as bounds; they are not written, and
    // Deserialize restores them. If either bound is set, both are written.
    writer.WriteBool(HasRange);
    if (HasRange) {
      writer.WriteInt(MinValue);
      writer.WriteInt(MaxValue);
    }
  }

  /// <summary>
  /// Deserializes a setting from a binary stream.
  /// </summary>
  public static ModSettingInt Deserialize(BlobReader reader) {
    string name = reader.ReadString();
    string description = reader.ReadString();
    int defaultValue = reader.ReadInt();
    bool hasRange = reader.ReadBool();

    // Left-to-right argument evaluation reads min before max, matching Serialize.
    return new ModSettingInt(
      name,
      description,
      defaultValue,
      hasRange ? reader.ReadInt() : int.MinValue,
      hasRange ? reader.ReadInt() : int.MaxValue);
  }

  /// <inheritdoc />
  public override bool Equals(object? obj) {
    return obj is ModSettingInt other && Equals(other);
  }

  /// <inheritdoc />
  public bool Equals(ModSettingInt other) {
    // All five fields take part, so two settings with the same value but different bounds are not
    // equal.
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

  public static bool operator ==(ModSettingInt left, ModSettingInt right) => left.Equals(right);
  public static bool operator !=(ModSettingInt left, ModSettingInt right) => !left.Equals(right);
}
