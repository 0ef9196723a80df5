using System;
using System.Globalization;
using System.Text.RegularExpressions;
using Mafi.Serialization;

namespace COIExtended.Core.UserSettings;

/// <summary>
/// A setting that can be selected from a predefined set of options.
/// </summary>
public readonly struct ModSettingDropdown: IModSetting, IEquatable<ModSettingDropdown> {
  /// <inheritdoc />
  public string Name { get; }

  /// <inheritdoc />
  public string Description { get; }

  /// <summary>
  /// The index of the selected dropdown option.
  /// </summary>
  public int Value { get; }

  /// <summary>
  /// The collection of available dropdown options.
  /// </summary>
  public string[] Options { get; }

  /// <summary>
  /// Indicates whether the options list is not null or empty. If <see langword="false" />, the value will always be <c>0</c>.
  /// </summary>
  public bool HasOptions => Options is { Length: > 0 };

  /// <summary>
  /// Initializes a new instance of the <see cref="ModSettingDropdown" /> struct.
  /// </summary>
  public ModSettingDropdown(string settingName, string description, int defaultValue, string[] options) {
    if (string.IsNullOrEmpty(settingName)) {
      throw new ArgumentException("Name is required.");
    }

    // Options must hold at least one entry, so a deserialized list with a count of 0 throws here.
    if (options == null || options.Length == 0) {
      throw new ArgumentException("Options array cannot be null or empty.");
    }

    Name = settingName;
    Description = description ?? string.Empty;
    Options = options;
    // Options is assigned first because HasOptions reads it. An out-of-range index falls back to
    // 0, not to the previous value: SetValue(5) on three options selects option 0.
    Value = HasOptions && defaultValue >= 0 && defaultValue < options.Length ? defaultValue : 0;
  }

  /// <summary>
  /// Creates a new instance of <see cref="ModSettingDropdown" /> with the new value.
  /// <para>The original instance is not modified.</para>
  /// </summary>
  public ModSettingDropdown SetValue(int newValue) {
    return new ModSettingDropdown(Name, Description, newValue, Options);
  }

  /// <inheritdoc />
  public void Serialize(BlobWriter writer) {
    writer.WriteString(Name);
    writer.WriteString(Description);
    writer.WriteInt(Value);
    // The length is written before the entries so Deserialize knows how many strings to read.
    writer.WriteInt(Options.Length);
    foreach (string option in Options) {
      writer.WriteString(option);
    }
  }

  /// <summary>
  /// Deserializes a setting from a binary stream.
  /// </summary>
  public static ModSettingDropdown Deserialize(BlobReader reader) {
    string name = reader.ReadString();
    string description = reader.ReadString();
    int defaultValue = reader.ReadInt();
    int count = reader.ReadInt();
    var options = new string[count];
    for (int i = 0; i < count; i++) {
      options[i] = reader.ReadString();
    }

    return new ModSettingDropdown(name, description, defaultValue, options);
  }

  /// <summary>
  /// Converts the currently selected option to a <see langword="float" /> by extracting the first number
  /// from the option text. Expected to be used only when the setting has specific options defined.
  /// </summary>
  /// <exception cref="InvalidOperationException">The setting does not have any options.</exception>
  /// <exception cref="FormatException">The option text is invalid.</exception>
  public float AsFloat() {
    if (!HasOptions || Value < 0 || Value >= Options.Length) {
      throw new InvalidOperationException($"Invalid dropdown value index {Value} for setting '{Name}'.");
    }

    string option = Options[Value];
    // Takes the first unsigned number in the text, so "x1.5 speed" gives 1.5. A minus sign is not
    // matched, so "-2" gives 2. Text with no digit yields an empty string, which fails to parse.
    string digits = Regex.Match(option, @"\d+(\.\d+)?").Value;
    if (float.TryParse(digits, NumberStyles.Float, CultureInfo.InvariantCulture, out float result)) {
      return result;
    }

    throw new FormatException($"Cannot parse '{option}' as float for setting '{Name}'.");
  }

  /// <summary>
  /// Converts the currently selected option to an <see langword="int" /> by extracting the first number
  /// from the option text. Expected to be used only when the setting has specific options defined.
  /// </summary>
  /// <exception cref="InvalidOperationException">The setting does not have any options.</exception>
  /// <exception cref="FormatException">The option text is invalid.</exception>
  public int AsInt() {
    if (!HasOptions || Value < 0 || Value >= Options.Length) {
      throw new InvalidOperationException($"Invalid dropdown value index {Value} for setting '{Name}'.");
    }

    string option = Options[Value];
    // Only digits are matched, so "2.5x" gives 2. A run too long for int fails TryParse and throws
    // FormatException.
    string digits = Regex.Match(option, @"\d+").Value;
    if (int.TryParse(digits, out int result)) {
      return result;
    }

    throw new FormatException($"Cannot parse '{option}' as int for setting '{Name}'.");
  }

  /// <summary>
  /// Converts the currently selected option to an <see langword="enum" /> value.
  /// Expected to be used only when the setting has specific options defined.
  /// </summary>
  /// <exception cref="InvalidOperationException">The setting does not have any options.</exception>
  public T AsEnum<T>() where T : Enum {
    if (!HasOptions || Value < 0 || Value >= Options.Length) {
      throw new InvalidOperationException($"Invalid dropdown value index {Value} for setting '{Name}'.");
    }

    // Uses the index, not the option text. Option order must follow the enum's underlying values:
    // index 2 maps to the member whose value is 2.
    return (T)Enum.ToObject(typeof(T), Value);
  }

  /// <inheritdoc />
  public override bool Equals(object? obj) {
    return obj is ModSettingDropdown other && Equals(other);
  }

  /// <inheritdoc />
  public bool Equals(ModSettingDropdown other) {
    // Options are compared element by element by content. The hash below walks them the same way,
    // so equal lists give equal hashes.
    return Name == other.Name
           && Description == other.Description
           && Value == other.Value
           && Options.AsSpan().SequenceEqual(other.Options);
  }

  /// <inheritdoc />
  public override int GetHashCode() {
    unchecked {
      int hash = 17;
      hash = hash * 23 + (Name?.GetHashCode() ?? 0);
      hash = hash * 23 + (Description?.GetHashCode() ?? 0);
      hash = hash * 23 + Value.GetHashCode();
      foreach (string option in Options) {
        hash = hash * 23 + (option?.GetHashCode() ?? 0);
      }

      return hash;
    }
  }

  public static bool operator ==(ModSettingDropdown left, ModSettingDropdown right) => left.Equals(right);
  public static bool operator !=(ModSettingDropdown left, ModSettingDropdown right) => !left.Equals(right);
}
