/*
 * Holds content property values keyed by property name, with keys compared ignoring case, plus an
 * optional binding.
 */
using Dalnonix.Cms.Contracts.V1.DataAnnotations;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;

namespace Dalnonix.Cms.Contracts.V1.Content;

public class ContentData
{
    public ContentData()
    {
        Properties = new Dictionary<string, PropertyData>(StringComparer.OrdinalIgnoreCase);
    }

    public ContentData(ContentData contentData)
    {
        ArgumentNullException.ThrowIfNull(contentData);

        Binding = contentData.Binding;
        // Each entry gets a new PropertyData that carries the source's Value. The result keeps
        // case-insensitive keys whatever comparer the source used. Binding is shared with the
        // source.
        Properties = contentData.Properties.ToDictionary(
            x => x.Key,
            x => new PropertyData { Value = x.Value.Value },
            StringComparer.OrdinalIgnoreCase);
    }

    public ContentBinding? Binding { get; set; }

    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault), MaxItems]
    [JsonObjectCreationHandling(JsonObjectCreationHandling.Populate)]
    public IDictionary<string, PropertyData> Properties { get; set; }
}
