/*
 * Keeps an open, case-insensitive set of indexing modes as a value type with three predefined
 * instances. Text enters through the explicit cast, which returns the predefined instance when the
 * text matches one ignoring case and otherwise keeps the text as given. Equals and GetHashCode
 * both ignore case and treat null and empty as the same value, which lets ValueSet find matches.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.Text.Json.Serialization;

namespace Dalnonix.Cms.Contracts.V1.Content;

/// <summary>String enum for Indexing Type property</summary>
[StringEnum]
[TypeConverter(typeof(IndexingTypeTypeConverter))]
[JsonConverter(typeof(IndexingTypeJsonConverter))]
[DebuggerDisplay("{_value,nq}")]
public readonly struct IndexingType : IStringEnum<IndexingType>
{
    /// <summary>
    /// Null for default(IndexingType); Length, ToString and Equals treat that null as empty, so
    /// default behaves like an instance built from an empty string.
    /// </summary>
    private readonly string _value;

    private IndexingType(string value)
    {
        _value = value;
    }
    
    /// <inheritdoc cref="string.Length"/>
    [JsonIgnore]
    public int Length => _value?.Length ?? 0;

    /// <inheritdoc />
    public override string ToString() => _value ?? string.Empty;

    /// <inheritdoc />
    public bool Equals(IndexingType other) =>
        (string.Equals(_value, other._value, StringComparison.OrdinalIgnoreCase))
        || (string.IsNullOrEmpty(_value) && string.IsNullOrEmpty(other._value));

    /// <inheritdoc />
    [EditorBrowsable(EditorBrowsableState.Never)]
    public override bool Equals(object obj)
    {
        if (obj is IndexingType other)
            return Equals(other);

        return false;
    }

    /// <inheritdoc />
    [EditorBrowsable(EditorBrowsableState.Never)]
    public override int GetHashCode()
    {
        // Null and empty both hash to 0, matching Equals, which counts them as equal; "Searchable"
        // and "searchable" hash alike.
        if (!string.IsNullOrEmpty(_value))
            return _value.GetHashCode(StringComparison.OrdinalIgnoreCase);
        
        return 0;
    }

    /// <summary>
    /// Cast exactly from a string value
    /// </summary>
    /// <exception cref="ArgumentNullException"></exception>
    public static explicit operator IndexingType(string value)
    {
        // Only null is rejected; an empty string passes and gives an instance equal to default.
        ArgumentNullException.ThrowIfNull(value);

        IndexingType reference = new(value);

        // TryGetValue returns the stored instance, so casting "QUERYABLE" gives Queryable, whose
        // ToString is "queryable".
        if (ValueSet.TryGetValue(reference, out var known))
            return known;
        
        // Unrecognized text is kept, not rejected, and IsDefined returns false for it.
        return reference;
    }

    /// <inheritdoc cref="Equals(Dalnonix.Cms.Contracts.V1.Content.IndexingType)" />
    public static bool operator ==(IndexingType left, IndexingType right) => left.Equals(right);
    /// <inheritdoc cref="Equals(Dalnonix.Cms.Contracts.V1.Content.IndexingType)" />
    public static bool operator !=(IndexingType left, IndexingType right) => !left.Equals(right);
    
    /// <summary>
    /// Returns the known enum values
    /// </summary>
    public static IList<IndexingType> GetValues() => Values;

    /// <summary>
    /// Returns the whether the value is present in the known values
    /// </summary>
    public static bool IsDefined(IndexingType value) => ValueSet.Contains(value);
    
    /// <summary>
    /// Returns whether the specified value is <see langword="null"/> or empty
    /// </summary>
    public static bool IsNullOrEmpty(IndexingType? value) => value?.Length is null or 0;

    /// <inheritdoc cref="IndexingType"/>
    public static IndexingType Disabled { get; } = new("disabled");
    
    /// <inheritdoc cref="IndexingType"/>
    public static IndexingType Queryable { get; } = new("queryable");
    
    /// <inheritdoc cref="IndexingType"/>
    public static IndexingType Searchable { get; } = new("searchable");

    /// <summary>
    /// Static initializers run in textual order, so these must stay below the properties; placed
    /// above them, the array would hold default instances.
    /// </summary>
    static readonly IndexingType[] Values = [Disabled, Queryable, Searchable];
    static readonly HashSet<IndexingType> ValueSet = [..Values];
}
