/*
 * Case-insensitive string-valued enumeration of composition behaviors, with two defined values and
 * room for any other string through an explicit cast. Equality and hashing ignore case and treat
 * null and empty as the same value. The cast returns the predefined instance when one matches, so
 * the canonical spelling is kept. The type and JSON converters named in the attributes handle
 * conversion.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Text.Json.Serialization;

namespace Dalnonix.Cms.Contracts.V1.Content;

[StringEnum, TypeConverter(typeof(CompositionBehaviorTypeConverter)), JsonConverter(typeof(CompositionBehaviorJsonConverter)), DebuggerDisplay("{_value,nq}")]
public readonly struct CompositionBehavior : IStringEnum<CompositionBehavior>, IEquatable<CompositionBehavior>
{
    public static CompositionBehavior SectionEnabled { get; } = new("sectionEnabled");

    public static CompositionBehavior ElementEnabled { get; } = new("elementEnabled");

    /// <summary>
    /// Static initializers run in textual order, so this array must stay below the property
    /// declarations it reads. Placed above them, it would capture default values.
    /// </summary>
    private static readonly CompositionBehavior[] Values =
    [
        SectionEnabled,
        ElementEnabled,
    ];
    private static readonly HashSet<CompositionBehavior> ValueSet = [.. Values];

    private readonly string _value;

    private CompositionBehavior(string value)
    {
        _value = value;
    }

    /// <inheritdoc />
    [JsonIgnore]
    public int Length => _value?.Length ?? 0;

    /// <inheritdoc />
    public override string ToString()
    {
        return _value ?? string.Empty;
    }

    /// <inheritdoc />
    public bool Equals(CompositionBehavior other)
    {
        // A default instance holds a null string, so the second clause makes it equal to an
        // instance built from an empty string.
        return
            string.Equals(_value, other._value, StringComparison.OrdinalIgnoreCase) ||
            (string.IsNullOrEmpty(_value) && string.IsNullOrEmpty(other._value));
    }

    /// <inheritdoc />
    [EditorBrowsable(EditorBrowsableState.Never)]
    public override bool Equals(object? obj)
    {
        return obj is CompositionBehavior other && Equals(other);
    }

    /// <inheritdoc />
    [EditorBrowsable(EditorBrowsableState.Never)]
    public override int GetHashCode()
    {
        // Empty and null both hash to 0, and other strings hash ignoring case. This matches
        // Equals, which the HashSet lookups depend on.
        return string.IsNullOrEmpty(_value) ? 0 : _value.GetHashCode(StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Converts a string value to an instance of <see cref="CompositionBehavior"/>
    /// </summary>
    /// <remarks>
    /// Values undefined by the constant property declarations of <see cref="CompositionBehavior"/>, are permitted through this explicit cast operator.
    /// </remarks>
    /// <param name="value">The value to convert to an instance of <see cref="CompositionBehavior"/>.</param>
    public static explicit operator CompositionBehavior(string value)
    {
        ArgumentNullException.ThrowIfNull(value);
        var result = new CompositionBehavior(value);
        // Example: casting "SECTIONENABLED" finds SectionEnabled in the set and returns it, so
        // ToString gives "sectionEnabled". An unknown string is returned as given.
        return ValueSet.TryGetValue(result, out var definedValue) ? definedValue : result;
    }

    public static bool operator ==(CompositionBehavior left, CompositionBehavior right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(CompositionBehavior left, CompositionBehavior right)
    {
        return !left.Equals(right);
    }

    public static IList<CompositionBehavior> GetValues()
    {
        return Values;
    }

    public static bool IsDefined(CompositionBehavior value)
    {
        return ValueSet.Contains(value);
    }

    public static bool IsNullOrEmpty(CompositionBehavior? value)
    {
        return value is null || value.Value.Length == 0;
    }
}
