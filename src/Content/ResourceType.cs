/*
 * Models resource types as a string-backed value compared without regard to case, with Content as
 * the only known value. Converting from a string returns the known instance when one matches and
 * otherwise keeps the given text, so unknown values survive a round trip. IsDefined is what tells
 * known and unknown values apart.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.Text.Json.Serialization;
using Dalnonix.Cms.Contracts.V1.Content.Json;

namespace Dalnonix.Cms.Contracts.V1.Content;

/// <summary>
/// Specifies the type of resource.
/// </summary>
[StringEnum]
[TypeConverter(typeof(ResourceTypeTypeConverter))]
[JsonConverter(typeof(ResourceTypeJsonConverter))]
[DebuggerDisplay("{_value,nq}")]
public readonly struct ResourceType : IStringEnum<ResourceType>, IEquatable<ResourceType>
{
    /// <summary>
    /// Null in default(ResourceType). ToString, Length and equality treat it like the empty string.
    /// </summary>
    private readonly string? _value;

    private ResourceType(string value) => _value = value;

    /// <summary>
    /// Zero for both null and empty values, which IsNullOrEmpty relies on.
    /// </summary>
    [JsonIgnore]
    public int Length => _value?.Length ?? 0;

    public static ResourceType Content { get; } = new ResourceType("content");
    
    /// <summary>
    /// Returns the value of the ResourceType instance.
    /// </summary>
    /// <returns>A string representing the value of the ResourceType instance.</returns>
    public override string ToString() => _value ?? string.Empty;

    /// <summary>
    /// Determines whether the specified ResourceType instance is equal to the current instance.
    /// </summary>
    /// <param name="other">The ResourceType instance to compare with the current instance.</param>
    /// <returns>true if the specified ResourceType instance is equal to the current instance; otherwise, false.</returns>
    public bool Equals(ResourceType other) => 
        string.Equals(_value, other._value, StringComparison.OrdinalIgnoreCase) || 
        (string.IsNullOrEmpty(_value) && string.IsNullOrEmpty(other._value));

    [EditorBrowsable(EditorBrowsableState.Never)]
    public override bool Equals(object? obj) => obj is ResourceType other && Equals(other);

    /// <summary>
    /// Hashes while ignoring case and maps null and empty to 0, so values equal under Equals always
    /// hash alike, which ValueSet needs.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public override int GetHashCode() => string.IsNullOrEmpty(_value) ? 0 : _value.GetHashCode(StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Converts a string value to a new instance of the <see cref="ResourceType"/> structure.
    /// </summary>
    /// <param name="value">The string value to be converted.</param>
    /// <returns>A new instance of the <see cref="ResourceType"/> structure with the converted value.</returns>
    public static explicit operator ResourceType(string value)
    {
        ArgumentNullException.ThrowIfNull(value);

        var other = new ResourceType(value);
        // (ResourceType)"CONTENT" equals Content under the case-insensitive comparison, so the
        // stored instance is returned and prints as "content". "page" finds no match and is
        // returned as given.
        return ValueSet.TryGetValue(other, out var match) ? match : other;
    }

    /// <summary>
    /// Compares by value, so default(ResourceType) == (ResourceType)"" is true.
    /// </summary>
    public static bool operator ==(ResourceType left, ResourceType right) => left.Equals(right);
    public static bool operator !=(ResourceType left, ResourceType right) => !left.Equals(right);

    /// <summary>
    /// Retrieves a list of ResourceType values.
    /// </summary>
    /// <returns>An IList containing ResourceType values.</returns>
    public static IList<ResourceType> GetValues() => Values;

    /// <summary>
    /// Static initializers run in textual order, so Content above is already set here. Values must
    /// stay above ValueSet, which is built from it.
    /// </summary>
    private static readonly ResourceType[] Values =
    [
        ResourceType.Content
    ];

    /// <summary>
    /// Uses the struct's own Equals and GetHashCode, so lookups in the conversion and in IsDefined
    /// ignore case. An empty value is never found.
    /// </summary>
    private static readonly HashSet<ResourceType> ValueSet = new HashSet<ResourceType>(Values);
    
    /// <summary>
    /// Determines whether the specified <see cref="ResourceType"/> value is defined.
    /// </summary>
    /// <param name="value">The <see cref="ResourceType"/> value to check.</param>
    /// <returns><c>true</c> if the specified <see cref="ResourceType"/> value is defined; otherwise, <c>false</c>.</returns>
    public static bool IsDefined(ResourceType value) => ValueSet.Contains(value);

    /// <summary>
    /// Check if the given ResourceType? value is null or empty.
    /// </summary>
    /// <param name="value">The ResourceType value to check. It can be null.</param>
    /// <returns>Returns true if the value is null or empty, otherwise returns false.</returns>
    public static bool IsNullOrEmpty(ResourceType? value) => !value.HasValue || value.Value.Length == 0;
}
