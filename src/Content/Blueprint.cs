using System;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Text.Json.Serialization;
using Dalnonix.Cms.Contracts.V1.Content.DataAnnotations;
using Dalnonix.Cms.Contracts.V1.DataAnnotations;

namespace Dalnonix.Cms.Contracts.V1.Content;

/// <summary>
/// Carries a reusable template for creating content: its key, display name, content type, audit
/// fields and the property data it prefills. Validation attributes require a display name of at
/// most 255 characters, a content type and content. Created and LastModified are init-only and are
/// left out of JSON while they hold their default value, and the audit names can only be set when
/// the object is built.
/// </summary>
[DebuggerDisplay("[{Key}] {DisplayName}")]
public class Blueprint : IResource
{
    [JsonConstructor]
    public Blueprint()
    {
        Key = "";
        ContentType = "";
        DisplayName = "";
        CreatedBy = "";
        LastModifiedBy = "";
        Content = new BlueprintData();
    }

    /// <summary>
    /// Content is assigned, not cloned, so the copy and the source share one BlueprintData
    /// instance.
    /// </summary>
    public Blueprint(Blueprint source)
    {
        ArgumentNullException.ThrowIfNull(source);
        Key = source.Key;
        DisplayName = source.DisplayName;
        ContentType = source.ContentType;
        Created = source.Created;
        CreatedBy = source.CreatedBy;
        LastModified = source.LastModified;
        LastModifiedBy = source.LastModifiedBy;
        Content = source.Content;
    }

    [ContentKey]
    public string Key { get; set; }

    [Required(ErrorMessage = "The 'displayName' field is required."), MaxLength(255, ErrorMessage = "The 'displayName' field must be a string with a maximum length of 255 characters.")]
    public string DisplayName { get; set; }

    [Required(ErrorMessage = "The 'contentType' field is required."), CreateOnly]
    public string ContentType { get; set; }

    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public DateTimeOffset Created { get; init; }

    public string CreatedBy { get; init; }

    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public DateTimeOffset LastModified { get; init; }

    public string LastModifiedBy { get; init; }

    [Required(ErrorMessage = "The 'content' field is required.")]
    public BlueprintData Content { get; set; }
}
