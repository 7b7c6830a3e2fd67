/*
 * Models content access levels as a string-backed value type that acts as an open enum. The six
 * named levels form the known set, but any string can be converted in and carried along. Equality,
 * hashing and set lookup ignore case. Converting a string returns the known instance when one
 * matches, so its text takes the canonical spelling. Validation attributes on other types can tell
 * known values from others through GetValues and IsDefined, and the type and JSON converter
 * attributes name the converters used for binding and serialization.
 */
using Dalnonix.Cms.Contracts.V1.Content.Services;
using Dalnonix.Cms.Contracts.V1.Services.TypeConversion;
using System.ComponentModel;
using System.Diagnostics;
using System.Text.Json.Serialization;

namespace Dalnonix.Cms.Contracts.V1.Content;

/// <summary>
/// Defines the access level for managing content rights.
/// </summary>
/// <remarks>
/// <para>
/// Access levels control what operations can be performed on content.
/// </para>
/// </remarks>
[StringEnum]
[TypeConverter(typeof(AccessLevelTypeConverter))]
[JsonConverter(typeof(AccessLevelJsonConverter))]
[DebuggerDisplay("{_value,nq}")]
public readonly struct AccessLevel
    : IStringEnum<AccessLevel>
    , IEquatable<AccessLevel>
{
    /// <summary>
    /// Null only for default(AccessLevel). Length, ToString, Equals and GetHashCode all treat null
    /// the same as an empty string.
    /// </summary>
    private readonly string? _value;

    private AccessLevel(string value)
    {
        _value = value;
    }

    /// <summary>
    /// Gets the length of the underlying value.
    /// </summary>
    [JsonIgnore]
    public int Length => _value?.Length ?? 0;

    /// <inheritdoc/>
    public override string ToString() => _value ?? string.Empty;

    /// <summary>
    /// Determines whether two values are equal, ignoring case.
    /// </summary>
    public bool Equals(AccessLevel other)
        => string.Equals(_value, other._value, StringComparison.OrdinalIgnoreCase)
        || (string.IsNullOrEmpty(_value) && string.IsNullOrEmpty(other._value));

    [EditorBrowsable(EditorBrowsableState.Never)]
    public override bool Equals(object? obj) => obj is AccessLevel other && Equals(other);

    /// <summary>
    /// Null and empty both hash to 0, which matches Equals counting them equal. Other values hash
    /// ignoring case, so "Read" and "read" fall into the same bucket of ValueSet.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public override int GetHashCode()
        => string.IsNullOrEmpty(_value) ? 0 : _value.GetHashCode(StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Throws on null. "EDIT" matches Edit in ValueSet and returns that instance, so ToString gives
    /// "edit". An unknown "owner" is kept as given and fails IsDefined.
    /// </summary>
    public static explicit operator AccessLevel(string value)
    {
        ArgumentNullException.ThrowIfNull(value);

        var candidate = new AccessLevel(value);
        return ValueSet.TryGetValue(candidate, out var known) ? known : candidate;
    }

    public static bool operator ==(AccessLevel left, AccessLevel right) => left.Equals(right);

    public static bool operator !=(AccessLevel left, AccessLevel right) => !left.Equals(right);

    /// <summary>
    /// Gets the known values.
    /// </summary>
    public static IList<AccessLevel> GetValues() => Values;

    /// <summary>
    /// Determines whether the value is one of the known values.
    /// </summary>
    public static bool IsDefined(AccessLevel value) => ValueSet.Contains(value);

    /// <summary>
    /// Determines whether the value is missing or empty.
    /// </summary>
    public static bool IsNullOrEmpty(AccessLevel? value) => !value.HasValue || value.Value.Length == 0;

    /// <summary>
    /// Grants permission to read/view the item.
    /// </summary>
    public static AccessLevel Read { get; } = new("read");

    /// <summary>
    /// Grants permission to create a new item, including copying an item.
    /// </summary>
    /// <remarks>
    /// This permission also allows editing a just copied item before the initial save operation is completed.
    /// </remarks>
    public static AccessLevel Create { get; } = new("create");

    /// <summary>
    /// Grants permission to make changes to the item.
    /// </summary>
    /// <remarks>
    /// For versioning, this means creating new versions but not publishing. This permission also includes
    /// the permission to schedule a version for publishing and to request approval for a new version.
    /// </remarks>
    public static AccessLevel Edit { get; } = new("edit");

    /// <summary>
    /// Grants permission to delete the item.
    /// </summary>
    public static AccessLevel Delete { get; } = new("delete");

    /// <summary>
    /// Grants permission to change the publish status of an item.
    /// </summary>
    public static AccessLevel Publish { get; } = new("publish");

    /// <summary>
    /// Grants all permissions to the associated item.
    /// </summary>
    /// <remarks>
    /// This access level also grants other permissions but it allows changes to the <see cref="AccessRights"/> for content.
    /// </remarks>
    public static AccessLevel Admin { get; } = new("admin");

    /// <summary>
    /// Static initializers run in declaration order, so this array must stay below the properties
    /// it lists. Placed above them, it would capture default values instead.
    /// </summary>
    private static readonly AccessLevel[] Values = [
        Read,
        Create,
        Edit,
        Delete,
        Publish,
        Admin,
    ];

    /// <summary>
    /// Built from Values with the struct's own case-insensitive equality. This one set serves both
    /// IsDefined and the lookup in the string conversion.
    /// </summary>
    private static readonly HashSet<AccessLevel> ValueSet = new(Values);
};
