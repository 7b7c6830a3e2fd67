/*
 * Lists property value types as a case-insensitive string enumeration over an open set, with
 * thirteen predefined values. Text is turned into a value through the explicit cast, which swaps
 * in the predefined instance when the text matches ignoring case and otherwise keeps the text.
 * Equality ignores case and counts null and empty as one value, and GetHashCode follows the same
 * rule so ValueSet lookups agree with ==. Inside this struct the names String, Boolean, DateTime
 * and Array resolve to the static properties below, so code here must use the string keyword or a
 * qualified System name for those types.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.Text.Json.Serialization;

namespace Dalnonix.Cms.Contracts.V1.Content;

/// <summary>String enum for Data Type property</summary>
[StringEnum]
[TypeConverter(typeof(PropertyDataTypeTypeConverter))]
[JsonConverter(typeof(PropertyDataTypeJsonConverter))]
[DebuggerDisplay("{_value,nq}")]
public readonly struct PropertyDataType : IStringEnum<PropertyDataType>
{
    /// <summary>
    /// Null for default(PropertyDataType); the members below then report an empty text of length 0.
    /// </summary>
    private readonly string _value;

    private PropertyDataType(string value)
    {
        _value = value;
    }
    
    /// <inheritdoc cref="string.Length"/>
    [JsonIgnore]
    public int Length => _value?.Length ?? 0;

    /// <inheritdoc />
    public override string ToString() => _value ?? string.Empty;

    /// <inheritdoc />
    public bool Equals(PropertyDataType other) =>
        (string.Equals(_value, other._value, StringComparison.OrdinalIgnoreCase))
        || (string.IsNullOrEmpty(_value) && string.IsNullOrEmpty(other._value));

    /// <inheritdoc />
    [EditorBrowsable(EditorBrowsableState.Never)]
    public override bool Equals(object obj)
    {
        // A boxed PropertyDataType compares by value; any other object, including an equal string,
        // gives false.
        if (obj is PropertyDataType other)
            return Equals(other);

        return false;
    }

    /// <inheritdoc />
    [EditorBrowsable(EditorBrowsableState.Never)]
    public override int GetHashCode()
    {
        // Empty and null share hash 0 because Equals counts them equal; "RichText" and "richtext"
        // share a hash too.
        if (!string.IsNullOrEmpty(_value))
            return _value.GetHashCode(StringComparison.OrdinalIgnoreCase);
        
        return 0;
    }

    /// <summary>
    /// Cast exactly from a string value
    /// </summary>
    /// <exception cref="ArgumentNullException"></exception>
    public static explicit operator PropertyDataType(string value)
    {
        // Null throws; an empty string passes and compares equal to default.
        ArgumentNullException.ThrowIfNull(value);

        PropertyDataType reference = new(value);
        
        // Returns the stored instance, so "DATETIME" casts to DateTime and ToString yields
        // "dateTime".
        if (ValueSet.TryGetValue(reference, out var known))
            return known;

        // Unknown text such as "decimal" is kept as given; IsDefined reports false for it.
        return reference;
    }

    /// <inheritdoc cref="Equals(Dalnonix.Cms.Contracts.V1.Content.PropertyDataType)" />
    public static bool operator ==(PropertyDataType left, PropertyDataType right) => left.Equals(right);
    /// <inheritdoc cref="Equals(Dalnonix.Cms.Contracts.V1.Content.PropertyDataType)" />
    public static bool operator !=(PropertyDataType left, PropertyDataType right) => !left.Equals(right);
    
    /// <summary>
    /// Returns the known enum values
    /// </summary>
    public static IList<PropertyDataType> GetValues() => Values;

    /// <summary>
    /// Returns the whether the value is present in the known values
    /// </summary>
    public static bool IsDefined(PropertyDataType value) => ValueSet.Contains(value);
    
    /// <summary>
    /// Returns whether the specified value is <see langword="null"/> or empty
    /// </summary>
    public static bool IsNullOrEmpty(PropertyDataType? value) => value?.Length is null or 0;

    /// <inheritdoc cref="PropertyDataType"/>
    public static PropertyDataType String { get; } = new("string");
    
    /// <inheritdoc cref="PropertyDataType"/>
    public static PropertyDataType Url { get; } = new("url");
    
    /// <inheritdoc cref="PropertyDataType"/>
    public static PropertyDataType Boolean { get; } = new("boolean");
    
    /// <inheritdoc cref="PropertyDataType"/>
    public static PropertyDataType Integer { get; } = new("integer");
    
    /// <inheritdoc cref="PropertyDataType"/>
    public static PropertyDataType Float { get; } = new("float");
    
    /// <inheritdoc cref="PropertyDataType"/>
    public static PropertyDataType DateTime { get; } = new("dateTime");
    
    /// <inheritdoc cref="PropertyDataType"/>
    public static PropertyDataType ContentReference { get; } = new("contentReference");
    
    /// <inheritdoc cref="PropertyDataType"/>
    public static PropertyDataType Content { get; } = new("content");
    
    /// <inheritdoc cref="PropertyDataType"/>
    public static PropertyDataType Link { get; } = new("link");
    
    /// <inheritdoc cref="PropertyDataType"/>
    public static PropertyDataType RichText { get; } = new("richText");
    
    /// <inheritdoc cref="PropertyDataType"/>
    public static PropertyDataType Json { get; } = new("json");
    
    /// <inheritdoc cref="PropertyDataType"/>
    public static PropertyDataType Array { get; } = new("array");
    
    /// <inheritdoc cref="PropertyDataType"/>
    public static PropertyDataType Component { get; } = new("component");

    /// <summary>
    /// Thirteen entries in the order GetValues returns them; these must stay after the property
    /// initializers, which run first in textual order, or the array would capture default values.
    /// </summary>
    static readonly PropertyDataType[] Values = [String, Url, Boolean, Integer, Float, DateTime, ContentReference, Content, Link, RichText, Json, Array, Component];
    static readonly HashSet<PropertyDataType> ValueSet = [..Values];
}
