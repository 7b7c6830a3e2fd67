/*
 * Represents one version of a content item, with its locale, variation, publish window, status,
 * routing fields, and optional composition and media data. It extends ContentData and implements
 * IResource. The copy constructor passes the source to the base type and gives the copy its own
 * Composition and Media objects. Creation audit fields are not stored: the IResource members
 * report fixed values.
 */
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Text.Json.Serialization;
using Dalnonix.Cms.Contracts.V1.Content.DataAnnotations;
using Dalnonix.Cms.Contracts.V1.DataAnnotations;

namespace Dalnonix.Cms.Contracts.V1.Content;

[DebuggerDisplay("[{Key}] {DisplayName}")]
public class ContentVersion : ContentData, IResource
{
    [JsonConstructor]
    public ContentVersion()
    {
        // Strings start empty rather than null, while the publish timestamps and DelayPublishUntil
        // start as null.
        Key = "";
        Locale = "";
        Version = "";
        ContentType = "";
        DisplayName = "";
        Variation = "";
        RouteSegment = "";
        SimpleRoute = "";
        LastModifiedBy = "";
        Status = default;
    }

    public ContentVersion(ContentVersion source)
        : base(source)
    {
        ArgumentNullException.ThrowIfNull(source);
        Key = source.Key;
        Locale = source.Locale;
        Version = source.Version;
        ContentType = source.ContentType;
        DisplayName = source.DisplayName;
        Published = source.Published;
        Expired = source.Expired;
        Status = source.Status;
        DelayPublishUntil = source.DelayPublishUntil;
        LastModified = source.LastModified;
        LastModifiedBy = source.LastModifiedBy;
        RouteSegment = source.RouteSegment;
        SimpleRoute = source.SimpleRoute;
        // Composition and Media are copied through their own copy constructors, so edits to the
        // copy's tree do not reach the source; null stays null.
        Composition = source.Composition == null ? null : new CompositionNode(source.Composition);
        Media = source.Media == null ? null : new MediaData(source.Media);
        Variation = source.Variation;
    }

    [ContentKey]
    public string Key { get; set; }

    [Locale]
    [CreateOnly]
    public string Locale { get; set; }

    public string Version { get; init; }

    [ResourceKey("variation")]
    [CreateOnly]
    public string Variation { get; set; }

    public string ContentType { get; init; }

    [Required(ErrorMessage = "The 'displayName' field is required.")]
    [MaxLength(255, ErrorMessage = "The 'displayName' field must be a string with a maximum length of 255 characters.")]
    public string DisplayName { get; set; }

    public DateTimeOffset? Published { get; set; }

    /// <summary>
    /// Expired must not be earlier than Published, for example Published 10:00 with Expired 09:00
    /// fails.
    /// </summary>
    [GreaterThanOrEqual(nameof(Published), ErrorMessage = "The expired timestamp cannot pre-date the published timestamp.")]
    public DateTimeOffset? Expired { get; set; }

    public VersionStatus Status { get; init; }

    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public DateTimeOffset? DelayPublishUntil { get; init; }

    /// <summary>
    /// The route segment for this content version.
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    [MaxLength(255, ErrorMessage = "The 'routeSegment' field must be a string with a maximum length of 255 characters.")]
    public string RouteSegment { get; set; }

    /// <summary>
    /// The simple route for this content version.
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    [MaxLength(253, ErrorMessage = "The 'simpleRoute' field must be a string with a maximum length of 253 characters.")]
    [RegularExpression(@"^[^/].*$", ErrorMessage = "The simple route cannot start with '/'.")]
    public string SimpleRoute { get; set; }

    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public DateTimeOffset LastModified { get; init; }

    public string LastModifiedBy { get; init; }

    public CompositionNode Composition { get; set; }

    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public MediaData Media { get; set; }

    /// <summary>
    /// These are explicit interface implementations, not public on the class, so the serializer
    /// does not write them. Created is always MinValue and CreatedBy is always empty.
    /// </summary>
    DateTimeOffset IResource.Created => DateTimeOffset.MinValue;

    string IResource.CreatedBy => "";
}
