/*
 * Describes a named set of content changes with its key, source, display name and audit fields.
 * Key must pass the URL-safe key attribute, Source is limited to 255 characters and marked
 * create-only, and DisplayName is required. The audit members are init-only.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;
using Dalnonix.Cms.Contracts.V1.Content.DataAnnotations;
using Dalnonix.Cms.Contracts.V1.DataAnnotations;

namespace Dalnonix.Cms.Contracts.V1.Content;

public class Changeset : IResource, IOriginable
{
    [JsonConstructor]
    public Changeset()
    {
        Key = "";
        Source = "";
        DisplayName = "";
        // MinValue equals default(DateTimeOffset), so a Created that is never set is omitted when
        // serializing.
        Created = DateTimeOffset.MinValue;
        CreatedBy = "";
        LastModifiedBy = "";
    }

    /// <summary>
    /// Every member is a string or a DateTimeOffset, so plain assignment gives an independent copy.
    /// </summary>
    public Changeset(Changeset source)
    {
        ArgumentNullException.ThrowIfNull(source);
        Key = source.Key;
        Source = source.Source;
        DisplayName = source.DisplayName;
        Created = source.Created;
        CreatedBy = source.CreatedBy;
        LastModified = source.LastModified;
        LastModifiedBy = source.LastModifiedBy;
    }

    [UrlSafeKey("key")]
    public string Key { get; set; }

    [CreateOnly, MaxLength(255, ErrorMessage = "The 'source' field must be a string with a maximum length of 255 characters.")]
    public string Source { get; set; }

    [Required(ErrorMessage = "The 'displayName' field is required."), MaxLength(255, ErrorMessage = "The 'displayName' field must be a string with a maximum length of 255 characters.")]
    public string DisplayName { get; set; }

    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public DateTimeOffset Created { get; init; }

    public string CreatedBy { get; init; }

    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public DateTimeOffset LastModified { get; init; }

    public string LastModifiedBy { get; init; }
}
