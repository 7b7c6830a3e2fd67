/*
 * Names the URL schemes a host may prefer, http and https, as a case-insensitive, string-backed
 * open enum. Converting a string returns the known instance when one matches, and IsDefined tells
 * known values from others.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.Text.Json.Serialization;

namespace Dalnonix.Cms.Contracts.V1.Content;

/// <summary>
/// Defines values for the URL scheme preferred by an application host.
/// </summary>
[StringEnum]
[TypeConverter(typeof(UrlSchemeTypeConverter))]
[JsonConverter(typeof(UrlSchemeJsonConverter))]
[DebuggerDisplay("{_value,nq}")]
internal readonly struct UrlScheme
    : IStringEnum<UrlScheme>
    , IEquatable<UrlScheme>
{
    /// <summary>
    /// Null only in default(UrlScheme), which every member treats as empty. A host bound without a
    /// scheme keeps this value, and its attribute is set to allow empty values.
    /// </summary>
    private readonly string? _value;

    private UrlScheme(string value)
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
    public bool Equals(UrlScheme other)
        => string.Equals(_value, other._value, StringComparison.OrdinalIgnoreCase)
        || (string.IsNullOrEmpty(_value) && string.IsNullOrEmpty(other._value));

    [EditorBrowsable(EditorBrowsableState.Never)]
    public override bool Equals(object? obj) => obj is UrlScheme other && Equals(other);

    /// <summary>
    /// Null and "" hash to 0 and compare equal. Other values use the case-insensitive hash, as
    /// Equals requires.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public override int GetHashCode()
        => string.IsNullOrEmpty(_value) ? 0 : _value.GetHashCode(StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Throws on null. "HTTPS" returns the Https instance and prints as "https", while "ftp" is
    /// kept as given and fails IsDefined.
    /// </summary>
    public static explicit operator UrlScheme(string value)
    {
        ArgumentNullException.ThrowIfNull(value);

        var candidate = new UrlScheme(value);
        return ValueSet.TryGetValue(candidate, out var known) ? known : candidate;
    }

    public static bool operator ==(UrlScheme left, UrlScheme right) => left.Equals(right);

    public static bool operator !=(UrlScheme left, UrlScheme right) => !left.Equals(right);

    /// <summary>
    /// Gets the known values.
    /// </summary>
    public static IList<UrlScheme> GetValues() => Values;

    /// <summary>
    /// Determines whether the value is one of the known values.
    /// </summary>
    public static bool IsDefined(UrlScheme value) => ValueSet.Contains(value);

    /// <summary>
    /// Determines whether the value is missing or empty.
    /// </summary>
    public static bool IsNullOrEmpty(UrlScheme? value) => !value.HasValue || value.Value.Length == 0;

    /// <summary>
    /// Gets a value that represents the unencrypted http scheme.
    /// </summary>
    public static UrlScheme Http { get; } = new("http");

    /// <summary>
    /// Gets a value that represents the encrypted https scheme.
    /// </summary>
    public static UrlScheme Https { get; } = new("https");

    /// <summary>
    /// Must follow the properties, because static initializers run in declaration order.
    /// </summary>
    private static readonly UrlScheme[] Values = [Http, Https];

    private static readonly HashSet<UrlScheme> ValueSet = new(Values);
}
