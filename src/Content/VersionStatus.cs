/*
 * Names the states of a content version as a case-insensitive, string-backed open enum: draft,
 * in review, rejected, scheduled and published. Converting a string returns the known instance
 * when one matches, and IsDefined tells known values from others.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.Text.Json.Serialization;

namespace Dalnonix.Cms.Contracts.V1.Content;

/// <summary>
/// Defines the status of a <see cref="ContentVersion"/>.
/// </summary>
[StringEnum]
[TypeConverter(typeof(VersionStatusTypeConverter))]
[JsonConverter(typeof(VersionStatusJsonConverter))]
[DebuggerDisplay("{_value,nq}")]
public readonly struct VersionStatus
    : IStringEnum<VersionStatus>
    , IEquatable<VersionStatus>
{
    /// <summary>
    /// Null only in default(VersionStatus), which every member treats as empty.
    /// </summary>
    private readonly string? _value;

    private VersionStatus(string value)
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
    public bool Equals(VersionStatus other)
        => string.Equals(_value, other._value, StringComparison.OrdinalIgnoreCase)
        || (string.IsNullOrEmpty(_value) && string.IsNullOrEmpty(other._value));

    [EditorBrowsable(EditorBrowsableState.Never)]
    public override bool Equals(object? obj) => obj is VersionStatus other && Equals(other);

    /// <summary>
    /// Null and "" hash to 0 and compare equal. Other values use the case-insensitive hash, as
    /// Equals requires.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public override int GetHashCode()
        => string.IsNullOrEmpty(_value) ? 0 : _value.GetHashCode(StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Throws on null. "INREVIEW" returns the InReview instance and prints as "inReview", while
    /// "archived" is kept as given and fails IsDefined.
    /// </summary>
    public static explicit operator VersionStatus(string value)
    {
        ArgumentNullException.ThrowIfNull(value);

        var candidate = new VersionStatus(value);
        return ValueSet.TryGetValue(candidate, out var known) ? known : candidate;
    }

    public static bool operator ==(VersionStatus left, VersionStatus right) => left.Equals(right);

    public static bool operator !=(VersionStatus left, VersionStatus right) => !left.Equals(right);

    /// <summary>
    /// Gets the known values.
    /// </summary>
    public static IList<VersionStatus> GetValues() => Values;

    /// <summary>
    /// Determines whether the value is one of the known values.
    /// </summary>
    public static bool IsDefined(VersionStatus value) => ValueSet.Contains(value);

    /// <summary>
    /// Determines whether the value is missing or empty.
    /// </summary>
    public static bool IsNullOrEmpty(VersionStatus? value) => !value.HasValue || value.Value.Length == 0;

    /// <summary>
    /// Gets a value that represents a version being edited that is not yet published.
    /// </summary>
    public static VersionStatus Draft { get; } = new("draft");

    /// <summary>
    /// Gets a value that represents a version for which approval has been requested.
    /// </summary>
    public static VersionStatus InReview { get; } = new("inReview");

    /// <summary>
    /// Gets a value that represents a version whose approval was rejected.
    /// </summary>
    public static VersionStatus Rejected { get; } = new("rejected");

    /// <summary>
    /// Gets a value that represents a version scheduled for publishing.
    /// </summary>
    public static VersionStatus Scheduled { get; } = new("scheduled");

    /// <summary>
    /// Gets a value that represents a published version.
    /// </summary>
    public static VersionStatus Published { get; } = new("published");

    /// <summary>
    /// Must follow the properties, because static initializers run in declaration order.
    /// </summary>
    private static readonly VersionStatus[] Values = [Draft, InReview, Rejected, Scheduled, Published];

    private static readonly HashSet<VersionStatus> ValueSet = new(Values);
}
