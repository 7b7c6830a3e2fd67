/*
 * Models how a property is displayed as a string-backed value with two known modes, available and
 * hidden, compared without regard to case. Converting from a string yields the matching known
 * instance, or a new value holding the text unchanged.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.Text.Json.Serialization;
using Dalnonix.Cms.Contracts.V1.Content.Json;

namespace Dalnonix.Cms.Contracts.V1.Content;

[StringEnum]
[TypeConverter(typeof(PropertyDisplayModeTypeConverter))]
[JsonConverter(typeof(PropertyDisplayModeJsonConverter))]
[DebuggerDisplay("{_value,nq}")]
public readonly struct PropertyDisplayMode : IStringEnum<PropertyDisplayMode>, IEquatable<PropertyDisplayMode>
{
    /// <summary>
    /// Null only in default(PropertyDisplayMode), which equality treats as equal to an empty mode.
    /// </summary>
    private readonly string? _value;

    private PropertyDisplayMode(string value) => _value = value;

    /// <summary>
    /// Gives 0 for both null and empty values, which is what IsNullOrEmpty tests.
    /// </summary>
    [JsonIgnore]
    public int Length => _value?.Length ?? 0;

    /// <summary>
    /// Must be declared above Values, since static initializers run in textual order and Values
    /// reads these two properties.
    /// </summary>
    public static PropertyDisplayMode Available { get; } = new ("available");
    public static PropertyDisplayMode Hidden { get; } = new ("hidden");
    
    /// <summary>
    /// Returns the value of the PropertyDisplayMode instance.
    /// </summary>
    /// <returns>A string representing the value of the PropertyDisplayMode instance.</returns>
    public override string ToString() => _value ?? string.Empty;

    /// <summary>
    /// Determines whether the specified PropertyDisplayMode instance is equal to the current instance.
    /// </summary>
    /// <param name="other">The PropertyDisplayMode instance to compare with the current instance.</param>
    /// <returns>true if the specified PropertyDisplayMode instance is equal to the current instance; otherwise, false.</returns>
    public bool Equals(PropertyDisplayMode other) => 
        string.Equals(_value, other._value, StringComparison.OrdinalIgnoreCase) || 
        (string.IsNullOrEmpty(_value) && string.IsNullOrEmpty(other._value));

    [EditorBrowsable(EditorBrowsableState.Never)]
    public override bool Equals(object? obj) => obj is PropertyDisplayMode other && Equals(other);

    /// <summary>
    /// Null and empty both hash to 0 and other values hash ignoring case. This matches Equals, so
    /// ValueSet finds any casing.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public override int GetHashCode() => string.IsNullOrEmpty(_value) ? 0 : _value.GetHashCode(StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Converts a string value to a PropertyDisplayMode instance.
    /// </summary>
    /// <param name="value">The string value to convert.</param>
    /// <returns>A PropertyDisplayMode instance that matches the given string value.</returns>
    public static explicit operator PropertyDisplayMode(string value)
    {
        // A null string throws ArgumentNullException instead of producing the empty mode.
        ArgumentNullException.ThrowIfNull(value);

        var other = new PropertyDisplayMode(value);
        // "HIDDEN" matches Hidden and returns that instance, which prints as "hidden". "collapsed"
        // matches nothing and is returned as given, so IsDefined reports false for it.
        return ValueSet.TryGetValue(other, out var match) ? match : other;
    }

    public static bool operator ==(PropertyDisplayMode left, PropertyDisplayMode right) => left.Equals(right);
    public static bool operator !=(PropertyDisplayMode left, PropertyDisplayMode right) => !left.Equals(right);

    /// <summary>
    /// Retrieves a list of PropertyDisplayMode values.
    /// </summary>
    /// <returns>An IList containing all the PropertyDisplayMode values.</returns>
    public static IList<PropertyDisplayMode> GetValues() => Values;

    /// <summary>
    /// Array order is the order GetValues returns. ValueSet below must come after this field so
    /// that it is not built from null.
    /// </summary>
    private static readonly PropertyDisplayMode[] Values =
    [
        PropertyDisplayMode.Available,
        PropertyDisplayMode.Hidden
    ];

    /// <summary>
    /// Case-insensitive through the struct's Equals, so IsDefined((PropertyDisplayMode)"Available")
    /// is true, while the empty mode is never found.
    /// </summary>
    private static readonly HashSet<PropertyDisplayMode> ValueSet = new HashSet<PropertyDisplayMode>(Values);
    
    /// <summary>
    /// Determines whether the specified PropertyDisplayMode value is defined.
    /// </summary>
    /// <param name="value">The PropertyDisplayMode value to check.</param>
    /// <returns>True if the specified PropertyDisplayMode value is defined; otherwise, false.</returns>
    public static bool IsDefined(PropertyDisplayMode value) => ValueSet.Contains(value);

    /// <summary>
    /// Check if the given PropertyDisplayMode? value is null or empty.
    /// </summary>
    /// <param name="value">The PropertyDisplayMode value to check. It can be null.</param>
    /// <returns>Returns true if the value is null or empty, otherwise returns false.</returns>
    public static bool IsNullOrEmpty(PropertyDisplayMode? value) => !value.HasValue || value.Value.Length == 0;
}
