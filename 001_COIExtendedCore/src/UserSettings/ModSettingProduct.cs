using System;
using Mafi.Core.Products;
using Mafi.Serialization;

namespace COIExtended.Core.UserSettings;

/// <summary>
/// A <see cref="ProductProto.ID" /> setting.
/// </summary>
public readonly struct ModSettingProduct: IModSetting, IEquatable<ModSettingProduct> {
  /// <inheritdoc />
  public string Name { get; }

  /// <inheritdoc />
  public string Description { get; }

  /// <summary>
  /// The setting's value.
  /// </summary>
  public ProductProto.ID Value { get; }

  /// <summary>
  /// The collection of valid product values.
  /// </summary>
  public ProductProto.ID[] ValidValues { get; }

  /// <summary>
  /// Indicates whether the valid products list is not null or empty. If <see langword="false" />, all values are allowed.
  /// </summary>
  public bool HasValidValues => ValidValues is { Length: > 0 };

  /// <summary>
  /// Initializes a new instance of the <see cref="ModSettingProduct" /> struct.
  /// <para>The default value will be either the same as <paramref name="defaultValue" />
  /// (if <paramref name="validValues" /> is null or empty) or the first value in the <paramref name="validValues" />
  /// if <paramref name="defaultValue" /> is not a valid one.</para>
  /// </summary>
  public ModSettingProduct(
    string settingName,
    string description,
    ProductProto.ID defaultValue,
    ProductProto.ID[]? validValues = null) {
    if (string.IsNullOrEmpty(settingName)) {
      throw new ArgumentException("Name is required.");
    }

    Name = settingName;
    Description = description ?? string.Empty;
    // A null list becomes empty, which allows any product; ValidValues is never null after
    // construction.
    ValidValues = validValues ?? [];

    // A default outside a non-empty list is replaced by the list's first entry: valid [A, B] with
    // default C gives A. SetValue follows the same rule, so an invalid choice resets to the first
    // entry rather than keeping the old one.
    Value = HasValidValues && Array.IndexOf(ValidValues, defaultValue) >= 0
      ? defaultValue
      : ValidValues.Length > 0
        ? ValidValues[0]
        : defaultValue;
  }

  /// <summary>
  /// Creates a new instance of <see cref="ModSettingProduct" /> with the new value.
  /// <para>The original instance is not modified.</para>
  /// </summary>
  public ModSettingProduct SetValue(ProductProto.ID newValue) {
    return new ModSettingProduct(Name, Description, newValue, ValidValues);
  }

  /// <inheritdoc />
  public void Serialize(BlobWriter writer) {
    writer.WriteString(Name);
    writer.WriteString(Description);
    ProductProto.ID.Serialize(Value, writer);
    // The count comes before the IDs so Deserialize can size its array. A count of 0 restores the
    // unrestricted form.
    writer.WriteInt(ValidValues.Length);
    foreach (var id in ValidValues) {
      ProductProto.ID.Serialize(id, writer);
    }
  }

  /// <summary>
  /// Deserializes a setting from a binary stream.
  /// </summary>
  public static ModSettingProduct Deserialize(BlobReader reader) {
    string name = reader.ReadString();
    string description = reader.ReadString();
    var defaultValue = ProductProto.ID.Deserialize(reader);
    int count = reader.ReadInt();
    var validValues = new ProductProto.ID[count];
    for (int i = 0; i < count; i++) {
      validValues[i] = ProductProto.ID.Deserialize(reader);
    }

    return new ModSettingProduct(name, description, defaultValue, validValues);
  }

  /// <inheritdoc />
  public override bool Equals(object? obj) {
    return obj is ModSettingProduct other && Equals(other);
  }

  /// <inheritdoc />
  public bool Equals(ModSettingProduct other) {
    // ValidValues are compared in order, so the same products listed in a different order are not
    // equal.
    return Name == other.Name
           && Description == other.Description
           && Value == other.Value
           && ValidValues.AsSpan().SequenceEqual(other.ValidValues);
  }

  /// <inheritdoc />
  public override int GetHashCode() {
    unchecked {
      int hash = 17;
      hash = hash * 23 + (Name?.GetHashCode() ?? 0);
      hash = hash * 23 + (Description?.GetHashCode() ?? 0);
      hash = hash * 23 + Value.GetHashCode();
      // The hash folds the IDs in list order, consistent with the ordered comparison in Equals.
      foreach (var id in ValidValues) {
        hash = hash * 23 + id.GetHashCode();
      }

      return hash;
    }
  }

  public static bool operator ==(ModSettingProduct left, ModSettingProduct right) => left.Equals(right);
  public static bool operator !=(ModSettingProduct left, ModSettingProduct right) => !left.Equals(right);
}
