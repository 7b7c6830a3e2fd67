/*
 * Defines the kinds of security identity as a case-insensitive string-backed value with the known
 * kinds user, role and application. It also defines a SecurityIdentity that pairs such a kind with
 * a name. Converting a string returns the known instance when the text matches one and otherwise
 * keeps the text, so IsDefined is what separates known kinds from others.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Text.Json.Serialization;
using Dalnonix.Cms.Contracts.V1.Content.Json;

namespace Dalnonix.Cms.Contracts.V1.Content;

[StringEnum]
[TypeConverter(typeof(SecurityIdentityTypeTypeConverter))]
[JsonConverter(typeof(SecurityIdentityTypeJsonConverter))]
[DebuggerDisplay("{_value,nq}")]
public readonly struct SecurityIdentityType : IStringEnum<SecurityIdentityType>, IEquatable<SecurityIdentityType>
{
    /// <summary>
    /// Null in default(SecurityIdentityType), which is the value an unset SecurityIdentity.Type
    /// holds.
    /// </summary>
    private readonly string? _value;

    private SecurityIdentityType(string value) => _value = value;

    /// <summary>
    /// Gives 0 for null and empty alike, which IsNullOrEmpty relies on.
    /// </summary>
    [JsonIgnore]
    public int Length => _value?.Length ?? 0;

    /// <summary>
    /// These three must stay above Values, since static initializers run in textual order and
    /// Values copies them.
    /// </summary>
    public static SecurityIdentityType User { get; } = new ("user");
    public static SecurityIdentityType Role { get; } = new ("role");
    public static SecurityIdentityType Application { get; } = new ("application");
    
    /// <summary>
    /// Returns the value of the SecurityIdentityType instance.
    /// </summary>
    /// <returns>A string representing the value of the SecurityIdentityType instance.</returns>
    public override string ToString() => _value ?? string.Empty;

    /// <summary>
    /// Determines whether the specified SecurityIdentityType instance is equal to the current instance.
    /// </summary>
    /// <param name="other">The SecurityIdentityType instance to compare with the current instance.</param>
    /// <returns>true if the specified SecurityIdentityType instance is equal to the current instance; otherwise, false.</returns>
    public bool Equals(SecurityIdentityType other) => 
        string.Equals(_value, other._value, StringComparison.OrdinalIgnoreCase) || 
        (string.IsNullOrEmpty(_value) && string.IsNullOrEmpty(other._value));

    [EditorBrowsable(EditorBrowsableState.Never)]
    public override bool Equals(object? obj) => obj is SecurityIdentityType other && Equals(other);

    /// <summary>
    /// Matches Equals: case is ignored, and null or empty give 0, so equal kinds land in the same
    /// ValueSet bucket.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public override int GetHashCode() => string.IsNullOrEmpty(_value) ? 0 : _value.GetHashCode(StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Converts a string value to a new instance of the <see cref="SecurityIdentityType"/> structure.
    /// </summary>
    /// <param name="value">The string value to be converted.</param>
    /// <returns>A new instance of the <see cref="SecurityIdentityType"/> structure with the converted value.</returns>
    public static explicit operator SecurityIdentityType(string value)
    {
        // Null throws rather than mapping to the empty kind. "" is accepted and gives an
        // undefined, empty kind.
        ArgumentNullException.ThrowIfNull(value);

        var other = new SecurityIdentityType(value);
        // "Role" returns the stored Role instance, which prints as "role". "group" is returned
        // unchanged, and IsDefined reports false for it.
        return ValueSet.TryGetValue(other, out var match) ? match : other;
    }

    public static bool operator ==(SecurityIdentityType left, SecurityIdentityType right) => left.Equals(right);
    public static bool operator !=(SecurityIdentityType left, SecurityIdentityType right) => !left.Equals(right);

    /// <summary>
    /// Retrieves a list of SecurityIdentityType values.
    /// </summary>
    /// <returns>An IList containing SecurityIdentityType values.</returns>
    public static IList<SecurityIdentityType> GetValues() => Values;

    private static readonly SecurityIdentityType[] Values =
    [
        SecurityIdentityType.User,
        SecurityIdentityType.Role,
        SecurityIdentityType.Application
    ];

    /// <summary>
    /// Relies on the struct's case-insensitive Equals and GetHashCode for both the conversion and
    /// IsDefined.
    /// </summary>
    private static readonly HashSet<SecurityIdentityType> ValueSet = new HashSet<SecurityIdentityType>(Values);
    
    /// <summary>
    /// Determines whether the specified SecurityIdentityType value is defined.
    /// </summary>
    /// <param name="value">The SecurityIdentityType value to check.</param>
    /// <returns>True if the specified SecurityIdentityType value is defined; otherwise, false.</returns>
    public static bool IsDefined(SecurityIdentityType value) => ValueSet.Contains(value);

    /// <summary>
    /// Check if the given SecurityIdentityType? value is null or empty.
    /// </summary>
    /// <param name="value">The SecurityIdentityType value to check. It can be null.</param>
    /// <returns>Returns true if the value is null or empty, otherwise returns false.</returns>
    public static bool IsNullOrEmpty(SecurityIdentityType? value) => !value.HasValue || value.Value.Length == 0;
}

/// <summary>
/// Pairs an identity kind with a name. Both properties are settable, and their attributes take
/// effect only when the object is validated.
/// </summary>
public class SecurityIdentity
{
    /// <summary>
    /// Left unset, Type holds the empty kind, and AllowEmptyValues is set on the validation
    /// attribute for that case.
    /// </summary>
    [StringEnumValidation<SecurityIdentityType>(AllowEmptyValues = true)]
    public SecurityIdentityType Type { get; set; }

    /// <summary>
    /// Starts empty, which Required rejects. A non-blank name of at most 255 characters must be
    /// assigned before validation passes.
    /// </summary>
    [Required(ErrorMessage = "The 'name' field is required.")]
    [MaxLength(255, ErrorMessage = "The 'name' field must be a string with a maximum length of 255 characters.")]
    public string Name { get; set; } = "";
}
