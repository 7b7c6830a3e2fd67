/*
 * Describes a property group with a key, display name, source, sort order and audit fields, plus
 * the validation rules that the key and display name must meet. The parameterless constructor
 * gives every string an empty value and both timestamps DateTimeOffset.MinValue. The copy
 * constructor duplicates another group field by field.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using JsonIgnoreAttribute = System.Text.Json.Serialization.JsonIgnoreAttribute;
using Dalnonix.Cms.Contracts.V1.Content.DataAnnotations;

namespace Dalnonix.Cms.Contracts.V1.Content;

[DebuggerDisplay("{Key}")]
[DisplayName("Property Group")]
public class PropertyGroup : IResource, IOriginable
{
    [System.Text.Json.Serialization.JsonConstructor]
    public PropertyGroup()
    {
        this.Key = "";
        this.DisplayName = "";
        this.Source = "";
        // DateTimeOffset.MinValue equals default(DateTimeOffset), so the WhenWritingDefault
        // timestamps are still left out of the JSON for a new group.
        this.Created = DateTimeOffset.MinValue;
        this.CreatedBy = "";
        this.LastModified = DateTimeOffset.MinValue;
        this.LastModifiedBy = "";
    }
    public PropertyGroup(PropertyGroup source)
    {
        ArgumentNullException.ThrowIfNull(source);

        this.Key = source.Key;
        this.DisplayName = source.DisplayName;
        this.Source = source.Source;
        this.SortOrder = source.SortOrder;
        this.Created = source.Created;
        this.CreatedBy = source.CreatedBy;
        this.LastModified = source.LastModified;
        this.LastModifiedBy = source.LastModifiedBy;
    }

    /// <summary>
    /// Required rejects null, empty and whitespace strings by default. The empty key set by the
    /// constructor therefore fails validation until a real key is assigned.
    /// </summary>
    [Required(ErrorMessage = "The 'key' field is required.")]
    [ResourceKey("key")]
    public string Key { get; set; }

    [Required(ErrorMessage = "The 'displayName' field is required.")]
    [MaxLength(255, ErrorMessage = "The 'displayName' field must be a string with a maximum length of 255 characters.")]
    public string DisplayName { get; set; }
    public string Source { get; init; }
    /// <summary>
    /// Not marked to be ignored, so a sort order of 0 is still written.
    /// </summary>
    public int SortOrder { get; set; }

    [JsonIgnore(Condition = System.Text.Json.Serialization.JsonIgnoreCondition.WhenWritingDefault)]
    public DateTimeOffset Created { get; init; }
    public string CreatedBy { get; init; }

    [JsonIgnore(Condition = System.Text.Json.Serialization.JsonIgnoreCondition.WhenWritingDefault)]
    public DateTimeOffset LastModified { get; init; }
    public string LastModifiedBy { get; init; }
}
