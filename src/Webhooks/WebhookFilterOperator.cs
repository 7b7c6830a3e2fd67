/*
 * Models webhook filter operators as a string-backed struct instead of a C# enum, so any string
 * can be held while a fixed set of named instances counts as defined. Equality and hashing ignore
 * case, and null and empty compare equal. Strings enter through the explicit conversion, which
 * swaps in the defined instance when one matches; the type and JSON converters both go through it,
 * and IsDefined tells defined from unknown values.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.Text.Json.Serialization;
using Dalnonix.Cms.Contracts.V1.DataAnnotations;

namespace Dalnonix.Cms.Contracts.V1.Webhooks;

/// <summary>
/// Represents supported webhook filter operators.
/// </summary>
[StringEnum]
[TypeConverter(typeof(WebhookFilterOperatorTypeConverter))]
[JsonConverter(typeof(WebhookFilterOperatorJsonConverter))]
[DebuggerDisplay("{_value,nq}")]
internal readonly struct WebhookFilterOperator : IStringEnum<WebhookFilterOperator>, IEquatable<WebhookFilterOperator>
{
    /// <summary>
    /// Null for default(WebhookFilterOperator); Length, ToString and equality all treat that like
    /// an empty string.
    /// </summary>
    private readonly string? _value;

    /// <summary>
    /// Initializes a new instance of the <see cref="WebhookFilterOperator"/> struct using the specified string value.
    /// </summary>
    private WebhookFilterOperator(string value)
    {
        _value = value;
    }

    /// <summary>
    /// Gets the length of the underlying string value.
    /// </summary>
    [JsonIgnore]
    public int Length => _value?.Length ?? 0;

    /// <inheritdoc/>
    public override string ToString() => _value ?? string.Empty;

    /// <inheritdoc/>
    public bool Equals(WebhookFilterOperator other) => string.Equals(_value, other._value, StringComparison.OrdinalIgnoreCase) || (string.IsNullOrEmpty(_value) && string.IsNullOrEmpty(other._value));

    /// <inheritdoc/>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public override bool Equals(object? obj) => obj is WebhookFilterOperator other && Equals(other);

    /// <inheritdoc/>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public override int GetHashCode() => string.IsNullOrEmpty(_value) ? 0 : _value.GetHashCode(StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Converts a string to a <see cref="WebhookFilterOperator"/>, reusing the defined instance when one matches.
    /// </summary>
    public static explicit operator WebhookFilterOperator(string value)
    {
        // A null string throws ArgumentNullException; the JSON converter maps JSON null to default
        // before it would reach this.
        ArgumentNullException.ThrowIfNull(value);

        var stringEnum = new WebhookFilterOperator(value);
        // Returns the defined instance so its spelling wins: (WebhookFilterOperator)"numberin"
        // yields NumberIn, whose ToString is "NumberIn". An unknown string such as "Foo" is kept
        // as given, and IsDefined returns false for it.
        return ValueSet.TryGetValue(stringEnum, out var defined) ? defined : stringEnum;
    }

    public static bool operator ==(WebhookFilterOperator left, WebhookFilterOperator right) => left.Equals(right);

    public static bool operator !=(WebhookFilterOperator left, WebhookFilterOperator right) => !left.Equals(right);

    /// <summary>
    /// Gets all defined values.
    /// </summary>
    public static IList<WebhookFilterOperator> GetValues() => Values;

    /// <summary>
    /// Returns true if <paramref name="value"/> is one of the defined values.
    /// </summary>
    public static bool IsDefined(WebhookFilterOperator value) => ValueSet.Contains(value);

    /// <summary>
    /// Returns true if <paramref name="value"/> is <see langword="null"/> or empty.
    /// </summary>
    public static bool IsNullOrEmpty(WebhookFilterOperator? value) => value is null || value.Value.Length == 0;

    // Defined values:

    public static WebhookFilterOperator StringIn { get; } = new("StringIn"); 
    public static WebhookFilterOperator StringNotIn { get; } = new("StringNotIn");
    public static WebhookFilterOperator StringContains { get; } = new("StringContains"); 
    public static WebhookFilterOperator StringNotContains { get; } = new("StringNotContains");
    public static WebhookFilterOperator StringBeginsWith { get; } = new("StringBeginsWith");
    public static WebhookFilterOperator StringEndsWith { get; } = new("StringEndsWith");
    
    public static WebhookFilterOperator NumberIn { get; } = new("NumberIn");
    public static WebhookFilterOperator NumberNotIn { get; } = new("NumberNotIn");
    public static WebhookFilterOperator NumberLessThan { get; } = new("NumberLessThan");
    public static WebhookFilterOperator NumberLessThanOrEquals { get; } = new("NumberLessThanOrEquals");
    public static WebhookFilterOperator NumberGreaterThan { get; } = new("NumberGreaterThan");
    public static WebhookFilterOperator NumberGreaterThanOrEquals { get; } = new("NumberGreaterThanOrEquals");
    
    public static WebhookFilterOperator BoolEquals { get; } = new("BoolEquals");

    /// <summary>
    /// Static initializers run in text order, so this array and ValueSet must stay below the
    /// properties; moved above, they would hold default values.
    /// </summary>
    private static readonly WebhookFilterOperator[] Values =
    [
        StringIn,
        StringNotIn,
        StringContains,
        StringNotContains,
        StringBeginsWith,
        StringEndsWith,
        NumberIn,
        NumberNotIn,
        NumberLessThan,
        NumberLessThanOrEquals,
        NumberGreaterThan,
        NumberGreaterThanOrEquals,
        BoolEquals,
    ];

    /// <summary>
    /// The set hashes through the struct's case-insensitive GetHashCode and Equals, so a lookup
    /// with any casing finds the defined entry.
    /// </summary>
    private static readonly HashSet<WebhookFilterOperator> ValueSet = new(Values);
}
