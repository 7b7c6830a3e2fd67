using System.ComponentModel.DataAnnotations;
using System.Diagnostics;

using Dalnonix.Cms.Contracts.V1.DataAnnotations;

namespace Dalnonix.Cms.Contracts.V1.Content;

/// <summary>
/// Representation of content for creation
/// </summary>
[DebuggerDisplay("Key = {Key}, ContentType = {ContentType}, DisplayName = {InitialVersion.DisplayName}")]
public class NewContent
{
    /// <summary>
    /// A unique key initiated and managed by the client
    /// </summary>
    /// <remarks>
    /// If not set a key will be calculated for the content
    /// </remarks>
    [DataAnnotations.ContentKey]
    public string Key { get; set; } = "";

    /// <summary>
    /// A key to determine the type of content
    /// </summary>
    [Required(ErrorMessage ="The 'contentType' field is required.")]
    public string ContentType { get; set; } = "";

    /// <inheritdoc cref="ContentNode.Container"/>
    [DataAnnotations.ContentKey]
    public string Container { get; set; } = "";

    /// <inheritdoc cref="ContentNode.Owner"/>
    [DataAnnotations.ContentKey]
    public string Owner { get; set; } = "";
    
    /// <summary>
    /// A content key to base the content creation from
    /// </summary>
    [DataAnnotations.ContentKey]
    public string Blueprint { get; set; } = "";
    
    /// <summary>
    /// Content version containing the data for the initial version
    /// </summary>
    [Required(ErrorMessage = "The 'initialVersion' field is required.")]
    public ContentVersion InitialVersion { get; init; } = new();
}
