/*
 * Defines the contract that maps one resource onto another, with `From` keyed under the "graph:"
 * source prefix and `To` as a resource key, plus a set of named property mappings.
 * Property-mapping names are always compared without regard to case: both constructors build a
 * case-insensitive dictionary, and the `init` accessor rebuilds any dictionary it is given. Audit
 * fields are set once, at construction or deserialization.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;
using Dalnonix.Cms.Contracts.V1.Content.DataAnnotations;
using Dalnonix.Cms.Contracts.V1.DataAnnotations;

namespace Dalnonix.Cms.Contracts.V1.Content;

public class ContentTypeBinding : IResource
{
    /// <summary>
    /// The backing store is kept with an OrdinalIgnoreCase comparer, so "Title" and "title" name
    /// the same mapping.
    /// </summary>
    private Dictionary<string, PropertyMapping> _properties;

    [Required(ErrorMessage = "The 'from' field is required.")]
    [ExternalSourceResourceKey("graph:", "from")]
    public string From { get; set; } = string.Empty;

    [Required(ErrorMessage = "The 'to' field is required.")]
    [ResourceKey("to")]
    public string To { get; set; } = string.Empty;

    [JsonConstructor]
    public ContentTypeBinding()
    {
        Key = "";
        Created = DateTimeOffset.MinValue;
        CreatedBy = "";
        LastModified = DateTimeOffset.MinValue;
        LastModifiedBy = "";
        _properties = new Dictionary<string, PropertyMapping>(StringComparer.OrdinalIgnoreCase);
    }

    public ContentTypeBinding(ContentTypeBinding source)
    {
        Key = source.Key;
        From = source.From;
        To = source.To;
        Created = source.Created;
        CreatedBy = source.CreatedBy;
        LastModified = source.LastModified;
        LastModifiedBy = source.LastModifiedBy;
        // Builds a new dictionary so that adding or removing keys on the copy leaves the source's
        // key set untouched.
        _properties = new Dictionary<string, PropertyMapping>(source.PropertyMappings, StringComparer.OrdinalIgnoreCase);
    }

    [ResourceKey("key")]
    public string Key { get; set; }

    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public DateTimeOffset Created { get; init; }

    public string CreatedBy { get; init; }

    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public DateTimeOffset LastModified { get; init; }

    [JsonPropertyOrder(100)]
    [PropertyBindingKeyValidation]
    [JsonObjectCreationHandling(JsonObjectCreationHandling.Populate)]
    [MaxItems]
    public IDictionary<string, PropertyMapping> PropertyMappings
    {
        get { return _properties; }
        // Null is rejected, and ToDictionary throws if two incoming keys differ only by case, such
        // as "Title" and "title".
        init { _properties = value?.ToDictionary(StringComparer.OrdinalIgnoreCase) ?? throw new ArgumentNullException(nameof(value)); }
    }

    public string LastModifiedBy { get; init; }
}
