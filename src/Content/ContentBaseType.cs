/*
 * String-valued enumeration of content base types such as pages, components, media, folders and
 * layout parts, compared without regard to case. The explicit cast maps any string to a value and
 * returns the predefined instance when one matches. IsDefined tells the predefined values apart
 * from the others. Undefined is the default struct, whose string is null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Text.Json.Serialization;

namespace Dalnonix.Cms.Contracts.V1.Content;

[StringEnum, TypeConverter(typeof(ContentBaseTypeTypeConverter)), JsonConverter(typeof(ContentBaseTypeJsonConverter)), DebuggerDisplay("{_value,nq}")]
public readonly struct ContentBaseType : IStringEnum<ContentBaseType>, IEquatable<ContentBaseType>
{
    /// <summary>
    /// Undefined is not in Values, so IsDefined returns false for it. Its Length is 0 and its
    /// ToString gives an empty string.
    /// </summary>
    public static readonly ContentBaseType Undefined = default;

    public static ContentBaseType Page { get; } = new("_page");

    public static ContentBaseType Component { get; } = new("_component");

    public static ContentBaseType Media { get; } = new("_media");

    public static ContentBaseType Image { get; } = new("_image");

    public static ContentBaseType Video { get; } = new("_video");

    public static ContentBaseType Folder { get; } = new("_folder");

    public static ContentBaseType Experience { get; } = new("_experience");

    public static ContentBaseType Section { get; } = new("_section");

    public static ContentBaseType Element { get; } = new("_element");

    /// <summary>
    /// This array must stay after the properties above, because static initializers run in textual
    /// order and would otherwise copy default instances.
    /// </summary>
    private static readonly ContentBaseType[] Values =
    [
        Page,
        Component,
        Media,
        Image,
        Video,
        Folder,
        Experience,
        Section,
        Element,
    ];

    private static readonly HashSet<ContentBaseType> ValueSet = [.. Values];

    private readonly string _value;

    private ContentBaseType(string value)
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
    public bool Equals(ContentBaseType other)
    {
        // Two values that are both empty or null count as equal, so casting "" gives a value equal
        // to Undefined.
        return
            string.Equals(_value, other._value, StringComparison.OrdinalIgnoreCase) ||
            (string.IsNullOrEmpty(_value) && string.IsNullOrEmpty(other._value));
    }

    /// <inheritdoc />
    [EditorBrowsable(EditorBrowsableState.Never)]
    public override bool Equals(object? obj)
    {
        return obj is ContentBaseType other && Equals(other);
    }

    /// <inheritdoc />
    [EditorBrowsable(EditorBrowsableState.Never)]
    public override int GetHashCode()
    {
        // Mirrors Equals: strings that are equal ignoring case hash alike, and empty or null
        // strings hash to 0.
        return string.IsNullOrEmpty(_value) ? 0 : _value.GetHashCode(StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Converts a string value to an instance of <see cref="ContentBaseType"/>
    /// </summary>
    /// <remarks>
    /// Values undefined by the constant property declarations of <see cref="ContentBaseType"/>, are permitted through this explicit cast operator.
    /// </remarks>
    /// <param name="value">The value to convert to an instance of <see cref="ContentBaseType"/>.</param>
    public static explicit operator ContentBaseType(string value)
    {
        ArgumentNullException.ThrowIfNull(value);
        var result = new ContentBaseType(value);
        // Example: (ContentBaseType)"_PAGE" returns Page with its stored spelling "_page".
        // "_custom" is not found and comes back as a new, undefined value.
        return ValueSet.TryGetValue(result, out var definedValue) ? definedValue : result;
    }

    public static bool operator ==(ContentBaseType left, ContentBaseType right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(ContentBaseType left, ContentBaseType right)
    {
        return !left.Equals(right);
    }

    public static IList<ContentBaseType> GetValues()
    {
        // Returns the values in declaration order, with Page first.
        return Values;
    }

    public static bool IsDefined(ContentBaseType value)
    {
        return ValueSet.Contains(value);
    }

    public static bool IsNullOrEmpty(ContentBaseType? value)
    {
        // True for a null nullable and for any value whose string is empty or null, including
        // Undefined.
        return value is null || value.Value.Length == 0;
    }
}
