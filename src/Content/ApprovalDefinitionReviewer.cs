/*
 * Describes one reviewer of an approval step, named as a user or a role, with attributes that
 * bound the type, the name and the list of locales.
 */
using Dalnonix.Cms.Contracts.V1.Content.DataAnnotations;
using Dalnonix.Cms.Contracts.V1.DataAnnotations;
using System.ComponentModel.DataAnnotations;

namespace Dalnonix.Cms.Contracts.V1.Content;

/// <summary>
/// Locales may be null, which MinLength accepts, but an empty collection fails it. Name starts
/// empty, so a body without a name fails Required, which rejects empty strings by default. The type
/// attribute lists "application" as an unsupported value.
/// </summary>
internal class ApprovalDefinitionReviewer
{
    /// <summary>
    /// Gets or sets the type of the reviewer.
    /// </summary>
    [StringEnumValidation<SecurityIdentityType>(AllowEmptyValues = true, UnsupportedValues = new[] { "application" })]
    public SecurityIdentityType Type { get; set; }

    /// <summary>
    /// Gets or sets the localized names for the reviewer.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Only used if <c>type</c> is <see cref="SecurityIdentityType.Role"/>.
    /// </para>
    /// </remarks>
    [MinLength(1, ErrorMessage = "The 'locales' field must have at least one entry.")]
    [MaxItems]
    [LocaleList]
    public ICollection<string>? Locales { get; set; }

    /// <summary>
    /// Gets or sets the name of the reviewer.
    /// </summary>
    /// <remarks>
    /// This value depends on the type of reviewer. When the <c>type</c> is <see cref="SecurityIdentityType.User"/>,
    /// and the name is the user identifier (full name of the user). When the <c>type</c> is <see cref="SecurityIdentityType.Role"/>,
    /// then the name is the role name. Explicit names are matched case-insensitive, exact as configured in the system.
    /// </remarks>
    [Required(ErrorMessage = "The 'name' field is required.")]
    [MaxLength(255, ErrorMessage = "The 'name' field must be a string with a maximum length of 255 characters.")]
    public string Name { get; set; } = "";
}
