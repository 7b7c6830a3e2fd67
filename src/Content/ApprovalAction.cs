/*
 * Defines approval step actions as a case-insensitive, string-backed open enum with three known
 * values, used by ApprovalDefinition.RequireComment. Converting a string returns the canonical
 * known instance when one matches. IsDefined and GetValues let validation tell known values from
 * others.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.Text.Json.Serialization;

namespace Dalnonix.Cms.Contracts.V1.Content;

/// <summary>
/// Defines the actions that can be taken on a step of an approval associated with an <see cref="ApprovalDefinition"/>.
/// </summary>
[StringEnum]
[TypeConverter(typeof(ApprovalActionTypeConverter))]
[JsonConverter(typeof(ApprovalActionJsonConverter))]
[DebuggerDisplay("{_value,nq}")]
internal readonly struct ApprovalAction
    : IStringEnum<ApprovalAction>
    , IEquatable<ApprovalAction>
{
    /// <summary>
    /// Null only for default(ApprovalAction), which every member treats as empty.
    /// </summary>
    private readonly string? _value;

    private ApprovalAction(string value)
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
    public bool Equals(ApprovalAction other)
        => string.Equals(_value, other._value, StringComparison.OrdinalIgnoreCase)
        || (string.IsNullOrEmpty(_value) && string.IsNullOrEmpty(other._value));

    [EditorBrowsable(EditorBrowsableState.Never)]
    public override bool Equals(object? obj) => obj is ApprovalAction other && Equals(other);

    /// <summary>
    /// Null and empty share hash 0, matching Equals. Other strings hash ignoring case, so "Approve"
    /// and "approve" give the same hash.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public override int GetHashCode()
        => string.IsNullOrEmpty(_value) ? 0 : _value.GetHashCode(StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Throws on null. "REJECT" returns the Reject instance and prints as "reject", while
    /// "escalate" stays an undefined value that IsDefined rejects.
    /// </summary>
    public static explicit operator ApprovalAction(string value)
    {
        ArgumentNullException.ThrowIfNull(value);

        var candidate = new ApprovalAction(value);
        return ValueSet.TryGetValue(candidate, out var known) ? known : candidate;
    }

    /// <summary>
    /// == and != follow Equals, so default(ApprovalAction) == (ApprovalAction)"" is true.
    /// </summary>
    public static bool operator ==(ApprovalAction left, ApprovalAction right) => left.Equals(right);

    public static bool operator !=(ApprovalAction left, ApprovalAction right) => !left.Equals(right);

    /// <summary>
    /// Gets the known values.
    /// </summary>
    public static IList<ApprovalAction> GetValues() => Values;

    /// <summary>
    /// Determines whether the value is one of the known values.
    /// </summary>
    public static bool IsDefined(ApprovalAction value) => ValueSet.Contains(value);

    /// <summary>
    /// Determines whether the value is missing or empty.
    /// </summary>
    public static bool IsNullOrEmpty(ApprovalAction? value) => !value.HasValue || value.Value.Length == 0;

    /// <summary>
    /// Gets a value that represents approving a step.
    /// </summary>
    public static ApprovalAction Approve { get; } = new("approve");

    /// <summary>
    /// Gets a value that represents rejecting a step.
    /// </summary>
    public static ApprovalAction Reject { get; } = new("reject");

    /// <summary>
    /// Gets a value that represents starting a step.
    /// </summary>
    public static ApprovalAction Start { get; } = new("start");

    /// <summary>
    /// Listed after the three properties, because static initializers run top to bottom and an
    /// earlier place would store default values. GetValues returns this array.
    /// </summary>
    private static readonly ApprovalAction[] Values = [
        Approve,
        Reject,
        Start,
    ];

    /// <summary>
    /// Case-insensitive through the struct's own Equals and GetHashCode, so a lookup for "START"
    /// finds Start.
    /// </summary>
    private static readonly HashSet<ApprovalAction> ValueSet = new(Values);
}
