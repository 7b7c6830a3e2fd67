/*
 * Describes a property format: a key, the data type it stores, an optional item type, a display
 * name and audit fields. Instances come from the short constructor, the full constructor, which
 * JSON uses, or the copy constructor. DataType and ItemType have no setters, so only these
 * constructors assign them.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.Text.Json.Serialization;
using Dalnonix.Cms.Contracts.V1.Content.DataAnnotations;

namespace Dalnonix.Cms.Contracts.V1.Content;

[DebuggerDisplay("{Key,nq} ({DataType})")]
public class PropertyFormat : IResource
{
    /// <summary>
    /// Delegates with the item type set to the enum default, which is the same value the writer
    /// then omits.
    /// </summary>
    public PropertyFormat(string key, PropertyDataType dataType) : this(key, dataType, default)
    {
    }

    /// <summary>
    /// Strings start empty rather than null. The audit timestamps and IsDeleted keep their
    /// defaults, so they are omitted when written. JSON binds here, so a written item type is read
    /// back, and a missing one stays at the default.
    /// </summary>
    [JsonConstructor]
    public PropertyFormat(string key, PropertyDataType dataType, PropertyDataType itemType)
    {
        this.Key = key;
        this.DataType = dataType;
        this.ItemType = itemType;
        this.DisplayName = string.Empty;
        this.CreatedBy = "";
        this.LastModifiedBy = "";
    }

    /// <summary>
    /// Copies every property one by one and throws ArgumentNullException when source is null.
    /// </summary>
    public PropertyFormat(PropertyFormat source)
    {
        ArgumentNullException.ThrowIfNull(source);

        this.Key = source.Key;
        this.DataType = source.DataType;
        this.ItemType = source.ItemType;
        this.DisplayName = source.DisplayName;
        this.IsDeleted = source.IsDeleted;
        this.Created = source.Created;
        this.CreatedBy = source.CreatedBy;
        this.LastModified = source.LastModified;
        this.LastModifiedBy = source.LastModifiedBy;
    }

    [ResourceKey("key")]
    public string Key { get; set; }
    public PropertyDataType DataType { get; }

    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public PropertyDataType ItemType { get; }
    public string DisplayName { get; set; }

    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public bool IsDeleted { get; init; }

    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public DateTimeOffset Created { get; init; }
    public string CreatedBy { get; init; }

    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public DateTimeOffset LastModified { get; init; }
    public string LastModifiedBy { get; init; }
}
