/*
 * Holds one content locale with its validation rules, display settings and audit fields. The JSON
 * constructor fills every string with an empty value and both dates with their minimum. The copy
 * constructor supplies values for the init-only audit properties, which can otherwise be set only
 * in an object initializer.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Text.Json.Serialization;

using Dalnonix.Cms.Contracts.V1.DataAnnotations;

namespace Dalnonix.Cms.Contracts.V1.Content;

/// <summary>
/// An instance of a Content Locale
/// </summary>
[DebuggerDisplay("{Key}")]
[DisplayName("Locale")]
public class Locale : IResource
{
    /// <inheritdoc />
    [JsonConstructor]
    public Locale()
    {
        Key = "";
        DisplayName = "";
        // DateTimeOffset.MinValue equals default(DateTimeOffset), so the WhenWritingDefault
        // condition leaves Created and LastModified out of JSON until a real date is set.
        Created = DateTimeOffset.MinValue;
        CreatedBy = "";
        LastModified = DateTimeOffset.MinValue;
        LastModifiedBy = "";
        RouteSegment = "";
    }

    /// <inheritdoc />
    public Locale(Locale source)
    {
        // A null source throws rather than yielding an empty locale.
        ArgumentNullException.ThrowIfNull(source);

        // Assigns each scalar property of source, including the init-only audit properties, and
        // gives AccessRights a new list of the same identities, or null when the source has none;
        // Manifest's copy constructor calls this for every locale.
        Key = source.Key;
        DisplayName = source.DisplayName;
        IsEnabled = source.IsEnabled;
        SortOrder = source.SortOrder;
        RouteSegment = source.RouteSegment;
        AccessRights = source.AccessRights?.ToList();
        Created = source.Created;
        CreatedBy = source.CreatedBy;
        LastModified = source.LastModified;
        LastModifiedBy = source.LastModifiedBy;
    }

    /// <summary>
    /// A unique ID that cannot be changed
    /// </summary>
    [Dalnonix.Cms.Contracts.V1.Content.DataAnnotations.Locale]
    [Required(ErrorMessage = "The 'key' field is required.")]
    public string Key { get; set; }

    /// <summary>
    /// The admin interface display name of the locale
    /// </summary>
    [Required(ErrorMessage = "The 'displayName' field is required.")]
    [MaxLength(255, ErrorMessage = "The 'displayName' field must be a string with a maximum length of '255' characters.")]
    public string DisplayName { get; set; }

    /// <summary>
    /// Is the locale enabled, if true the file can be managed in admin UI
    /// </summary>
    public bool IsEnabled { get; set; }
    
    /// <summary>
    /// URL segment
    /// </summary>
    [Required(ErrorMessage = "The 'routeSegment' field is required.")]
    [MaxLength(255, ErrorMessage = "The route segment must be a string with a maximum length of '255' characters.")]
    public string RouteSegment { get; set; }

    /// <summary>
    /// The locale sort order
    /// </summary>
    public int SortOrder { get; set; }
    
    /// <summary>
    /// Locale access
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    [MaxItems]
    public IList<SecurityIdentity>? AccessRights { get; set; }
    
    /// <summary>
    /// The calculated UTC date when the locale was created
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public DateTimeOffset Created { get; init; }

    /// <summary>
    /// The calculated Principal that created the locale
    /// </summary>
    public string CreatedBy { get; init; }

    /// <summary>
    /// The calculated UTC date when the locale was last modified
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public DateTimeOffset LastModified { get; init; }

    /// <summary>
    /// The calculated Principal last to modify the locale
    /// </summary>
    public string LastModifiedBy { get; init; }
}
