/*
 * Describes a service credential as sent to and returned by the web API. Attributes set the rules
 * for key, client ID, secret and display name, and Validate adds checks that look at the actual
 * values. JSON binding creates instances through the parameterless constructor, and the copy
 * constructor duplicates an instance property by property. The audit properties are init-only, so
 * after construction they change only by building a new instance. Validation first runs the
 * attribute rules on each property, then the explicit Validate method, which rejects any supplied
 * secret and any padded display name.
 */
using Dalnonix.Cms.Contracts.V1.DataAnnotations;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Text.Json.Serialization;

namespace Dalnonix.Cms.Contracts.V1.Security;

/// <summary>
/// Credential
/// </summary>
[DebuggerDisplay("{DisplayName} ({Key})")]
internal class Credential : IResource, IValidatableObject
{
    /// <summary>
    /// Starts every non-nullable string at empty, so a JSON body that omits key, displayName or the
    /// audit fields leaves no null behind. ClientId and ClientSecret stay null.
    /// </summary>
    [JsonConstructor]
    public Credential()
    {
        Key = "";
        DisplayName = "";
        CreatedBy = "";
        LastModifiedBy = "";
    }

    /// <summary>
    /// Copies each value from source. All of them are strings or DateTimeOffset values, so nothing
    /// in the copy can be changed through the original.
    /// </summary>
    public Credential(Credential source)
    {
        ArgumentNullException.ThrowIfNull(source);

        Key = source.Key;
        ClientId = source.ClientId;
        ClientSecret = source.ClientSecret;
        DisplayName = source.DisplayName;
        LastModified = source.LastModified;
        LastModifiedBy = source.LastModifiedBy;
        Created = source.Created;
        CreatedBy = source.CreatedBy;
    }

    /// <summary>
    /// Gets or sets the unique key of the credential.
    /// </summary>
    /// <remarks>
    /// Must contain at least one letter and include only letters and numbers.
    /// Cannot be all numbers (e.g., "123456").
    /// Must be only ASCII letters (A-Z, a-z) and digits (0-9).
    /// Maximum length of 100 characters.
    /// </remarks>
    [Required(ErrorMessage = "The 'key' field is required.")]
    [MaxLength(100, ErrorMessage = "The 'key' field must be a string with a maximum length of 100 characters.")]
    [RegularExpression(@"^(?!\d+$)[A-Za-z0-9]+$", ErrorMessage = "The credential key must contain at least one letter and only include letters and numbers. It cannot be all numbers.")]
    public string Key { get; set; }

    /// <summary>
    /// Gets the client ID of the credential.
    /// </summary>
    /// <remarks>
    /// Maximum length is 255 characters.
    /// </remarks>
    [MaxLength(255, ErrorMessage = "The 'clientId' field must be a string with a maximum length of 255 characters.")]
    public string? ClientId { get; init; }

    /// <summary>
    /// Gets the client secret of the credential.
    /// </summary>
    /// <remarks>
    /// Not assigned to credentials that originate from a configuration.
    /// Maximum length is 255 characters.
    /// </remarks>
    [MaxLength(255, ErrorMessage = "The 'clientSecret' field must be a string with a maximum length of 255 characters.")]
    public string? ClientSecret { get; init; }

    /// <summary>
    /// Gets or sets the display name.
    /// </summary>
    /// <remarks>
    /// Maximum length is 100 characters.
    /// </remarks>
    [Required(ErrorMessage = "The 'displayName' field is required.")]
    [MaxLength(100, ErrorMessage = "The 'displayName' field must be a string with a maximum length of 100 characters.")]
    public string DisplayName { get; set; }

    /// <summary>
    /// Gets the last modification date and time.
    /// </summary>
    /// <remarks>
    /// Automatically maintained by the server. Client-provided values are ignored.
    /// </remarks>
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public DateTimeOffset LastModified { get; init; }

    /// <summary>
    /// Gets the last modification author.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Automatically maintained by the server. Client-provided values are ignored.
    /// </para>
    /// </remarks>
    public string LastModifiedBy { get; init; }

    /// <summary>
    /// Gets the creation date and time.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Automatically maintained by the server. Client-provided values are ignored.
    /// </para>
    /// </remarks>
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public DateTimeOffset Created { get; init; }

    /// <summary>
    /// Gets the creation author.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Automatically maintained by the server. Client-provided values are ignored.
    /// </para>
    /// </remarks>
    public string CreatedBy { get; init; }

    /// <summary>
    /// Implemented explicitly, so it is reached only through IValidatableObject, as Validator calls
    /// it. Validator calls it only after every property attribute has passed, and that lets
    /// DisplayName be used here without a null check.
    /// </summary>
    IEnumerable<ValidationResult> IValidatableObject.Validate(ValidationContext validationContext)
    {
        // Any non-empty secret fails, including a single space, because IsNullOrEmpty(" ") is
        // false. Null and "" pass.
        if (!string.IsNullOrEmpty(ClientSecret))
        {
            yield return new ValidationResult("The 'clientSecret' cannot be assigned manually. It will be automatically generated when the credential is created.", [nameof(ClientSecret)]);
        }

        // Trimming and comparing catches padding on either side. " Ops" trims to "Ops", differs
        // from the original and yields an error, while "Ops Team" equals its trimmed form and
        // passes.
        if (DisplayName.Trim() != DisplayName)
        {
            yield return new ValidationResult("The 'displayName' must not start or end with whitespace.", [nameof(DisplayName)]);
        }
    }
}
