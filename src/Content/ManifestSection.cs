/*
 * Names the manifest sections as a case-insensitive string enumeration, with four predefined
 * values. The explicit cast returns the predefined instance for known text, ignoring case, and
 * wraps unknown text unchanged; IsDefined tells the two apart. Null and empty compare equal and
 * hash alike, so sets and dictionaries keyed by section group them together.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.Text.Json.Serialization;

namespace Dalnonix.Cms.Contracts.V1.Content;

/// <summary>String enum for Manifest section property</summary>
[StringEnum]
[TypeConverter(typeof(ManifestSectionTypeConverter))]
[JsonConverter(typeof(ManifestSectionJsonConverter))]
[DebuggerDisplay("{_value,nq}")]
public readonly struct ManifestSection : IStringEnum<ManifestSection>
{
    /// <summary>
    /// Stays null for default(ManifestSection), which then reads as empty with length 0.
    /// </summary>
    private readonly string _value;

    private ManifestSection(string value)
    {
        _value = value;
    }
    
    /// <inheritdoc cref="string.Length"/>
    [JsonIgnore]
    public int Length => _value?.Length ?? 0;

    /// <inheritdoc />
    public override string ToString() => _value ?? string.Empty;

    /// <inheritdoc />
    public bool Equals(ManifestSection other) =>
        (string.Equals(_value, other._value, StringComparison.OrdinalIgnoreCase))
        || (string.IsNullOrEmpty(_value) && string.IsNullOrEmpty(other._value));

    /// <inheritdoc />
    [EditorBrowsable(EditorBrowsableState.Never)]
    public override bool Equals(object obj)
    {
        // Only a boxed ManifestSection can match; a string such as "locales" returns false even
        // though its text is equal.
        if (obj is ManifestSection other)
            return Equals(other);

        return false;
    }

    /// <inheritdoc />
    [EditorBrowsable(EditorBrowsableState.Never)]
    public override int GetHashCode()
    {
        if (!string.IsNullOrEmpty(_value))
            return _value.GetHashCode(StringComparison.OrdinalIgnoreCase);
        
        return 0;
    }

    /// <summary>
    /// Cast exactly from a string value
    /// </summary>
    /// <exception cref="ArgumentNullException"></exception>
    public static explicit operator ManifestSection(string value)
    {
        // An empty string is allowed and yields a value equal to default.
        ArgumentNullException.ThrowIfNull(value);

        ManifestSection reference = new(value);

        // Casting "CONTENTTYPES" returns ContentTypes, so later ToString calls give
        // "contentTypes".
        if (ValueSet.TryGetValue(reference, out var known))
            return known;
        
        return reference;
    }

    /// <inheritdoc cref="Equals(Dalnonix.Cms.Contracts.V1.Content.ManifestSection)" />
    public static bool operator ==(ManifestSection left, ManifestSection right) => left.Equals(right);
    /// <inheritdoc cref="Equals(Dalnonix.Cms.Contracts.V1.Content.ManifestSection)" />
    public static bool operator !=(ManifestSection left, ManifestSection right) => !left.Equals(right);
    
    /// <summary>
    /// Returns the known enum values
    /// </summary>
    public static IList<ManifestSection> GetValues() => Values;

    /// <summary>
    /// Returns the whether the value is present in the known values
    /// </summary>
    public static bool IsDefined(ManifestSection value) => ValueSet.Contains(value);
    
    /// <summary>
    /// Returns whether the specified value is <see langword="null"/> or empty
    /// </summary>
    public static bool IsNullOrEmpty(ManifestSection? value) => value?.Length is null or 0;

    /// <inheritdoc cref="ManifestSection"/>
    public static ManifestSection Locales { get; } = new("locales");
    
    /// <inheritdoc cref="ManifestSection"/>
    public static ManifestSection ContentTypes { get; } = new("contentTypes");
    
    /// <inheritdoc cref="ManifestSection"/>
    public static ManifestSection PropertyGroups { get; } = new("propertyGroups");
    
    /// <inheritdoc cref="ManifestSection"/>
    public static ManifestSection DisplayTemplates { get; } = new("displayTemplates");
    
    /// <summary>
    /// Must follow the property initializers, which run first in textual order; the array order
    /// sets the order GetValues returns.
    /// </summary>
    static readonly ManifestSection[] Values = [Locales, ContentTypes, PropertyGroups, DisplayTemplates];
    static readonly HashSet<ManifestSection> ValueSet = [..Values];
}
