/*
 * Holds key text formats as a case-insensitive string enumeration over an open set of values, with
 * five predefined formats in GetValues plus a separate Undefined instance. The explicit cast maps
 * text to the matching predefined instance, ignoring case, and keeps any other text unchanged.
 * Equality and hashing ignore case and treat null and empty as one value, so HashSet lookups agree
 * with the == operator.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.Text.Json.Serialization;

namespace Dalnonix.Cms.Contracts.V1.Content;

/// <summary>String enum for Key Format property</summary>
[StringEnum]
[TypeConverter(typeof(KeyFormatTypeConverter))]
[JsonConverter(typeof(KeyFormatJsonConverter))]
[DebuggerDisplay("{_value,nq}")]
public readonly struct KeyFormat : IStringEnum<KeyFormat>
{
    /// <summary>
    /// Null only for default(KeyFormat); Length, ToString and equality then act as for an empty
    /// string.
    /// </summary>
    private readonly string _value;

    private KeyFormat(string value)
    {
        _value = value;
    }
    
    /// <inheritdoc cref="string.Length"/>
    [JsonIgnore]
    public int Length => _value?.Length ?? 0;

    /// <inheritdoc />
    public override string ToString() => _value ?? string.Empty;

    /// <inheritdoc />
    public bool Equals(KeyFormat other) =>
        (string.Equals(_value, other._value, StringComparison.OrdinalIgnoreCase))
        || (string.IsNullOrEmpty(_value) && string.IsNullOrEmpty(other._value));

    /// <inheritdoc />
    [EditorBrowsable(EditorBrowsableState.Never)]
    public override bool Equals(object obj)
    {
        if (obj is KeyFormat other)
            return Equals(other);

        return false;
    }

    /// <inheritdoc />
    [EditorBrowsable(EditorBrowsableState.Never)]
    public override int GetHashCode()
    {
        // Returning 0 for null and empty keeps hashing in step with Equals, where those two
        // compare equal.
        if (!string.IsNullOrEmpty(_value))
            return _value.GetHashCode(StringComparison.OrdinalIgnoreCase);
        
        return 0;
    }

    /// <summary>
    /// Cast exactly from a string value
    /// </summary>
    /// <exception cref="ArgumentNullException"></exception>
    public static explicit operator KeyFormat(string value)
    {
        ArgumentNullException.ThrowIfNull(value);

        KeyFormat reference = new(value);

        // A match returns the stored instance, so "digitswithhyphens" casts to DigitsWithHyphens
        // and ToString gives "digitsWithHyphens".
        if (ValueSet.TryGetValue(reference, out var known))
            return known;
        
        // Text outside the known set comes back as a new instance holding the caller's text.
        return reference;
    }

    /// <inheritdoc cref="Equals(Dalnonix.Cms.Contracts.V1.Content.KeyFormat)" />
    public static bool operator ==(KeyFormat left, KeyFormat right) => left.Equals(right);
    /// <inheritdoc cref="Equals(Dalnonix.Cms.Contracts.V1.Content.KeyFormat)" />
    public static bool operator !=(KeyFormat left, KeyFormat right) => !left.Equals(right);
    
    /// <summary>
    /// Returns the known enum values
    /// </summary>
    public static IList<KeyFormat> GetValues() => Values;

    /// <summary>
    /// Returns the whether the value is present in the known values
    /// </summary>
    public static bool IsDefined(KeyFormat value) => ValueSet.Contains(value);
    
    /// <summary>
    /// Returns whether the specified value is <see langword="null"/> or empty
    /// </summary>
    public static bool IsNullOrEmpty(KeyFormat? value) => value?.Length is null or 0;

    /// <inheritdoc cref="KeyFormat"/>
    public static KeyFormat Digits { get; } = new("digits");
    
    /// <inheritdoc cref="KeyFormat"/>
    public static KeyFormat DigitsWithHyphens { get; } = new("digitsWithHyphens");
    
    /// <inheritdoc cref="KeyFormat"/>
    public static KeyFormat DigitsWithHyphensAndBraces { get; } = new("digitsWithHyphensAndBraces");
    
    /// <inheritdoc cref="KeyFormat"/>
    public static KeyFormat DigitsWithHyphensAndParentheses { get; } = new("digitsWithHyphensAndParentheses");
    
    /// <inheritdoc cref="KeyFormat"/>
    public static KeyFormat DigitsWithThreeHyphens { get; } = new("digitsWithThreeHyphens");
    
    /// <inheritdoc cref="KeyFormat"/>
    public static readonly KeyFormat Undefined = new("undefined");

    /// <summary>
    /// Undefined is not listed here, so GetValues omits it, IsDefined(Undefined) is false, and
    /// casting "undefined" returns a new instance that still equals Undefined by value. Keep these
    /// fields below the properties, since static initializers run top to bottom.
    /// </summary>
    static readonly KeyFormat[] Values = [Digits, DigitsWithHyphens, DigitsWithHyphensAndBraces, DigitsWithHyphensAndParentheses, DigitsWithThreeHyphens];
    static readonly HashSet<KeyFormat> ValueSet = [..Values];
}
