/*
 * Models one node of a page layout tree, holding optional display settings, an optional component
 * and child nodes. Only NodeType is required. The copy constructor clones the whole subtree, so
 * the copy can be edited without touching the source.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Text.Json.Serialization;
using Dalnonix.Cms.Contracts.V1.DataAnnotations;

namespace Dalnonix.Cms.Contracts.V1.Content;

public sealed class CompositionNode
{
    [JsonConstructor]
    public CompositionNode()
    {
        Id = "";
        DisplayName = "";
        NodeType = "";
        LayoutType = "";
    }

    public CompositionNode(CompositionNode source)
    {
        ArgumentNullException.ThrowIfNull(source);
        Id = source.Id;
        DisplayName = source.DisplayName;
        NodeType = source.NodeType;
        LayoutType = source.LayoutType;
        DisplaySettings = source.DisplaySettings is null ? null : new CompositionDisplaySettings(source.DisplaySettings);
        Component = source.Component is null ? null : new ContentComponent(source.Component);
        // Each child is copied by this same constructor, so copying walks the whole subtree. A
        // null Nodes list stays null rather than becoming empty.
        Nodes = source.Nodes?.Select(n => new CompositionNode(n)).ToList();
    }

    public string Id { get; set; }

    [MaxLength(255, ErrorMessage = "The 'displayName' field must be a string with a maximum length of 255 characters.")]
    public string DisplayName { get; set; }

    [Required(ErrorMessage = "The 'nodeType' field is required.")]
    public string NodeType { get; set; }

    public string? LayoutType { get; set; }

    public CompositionDisplaySettings? DisplaySettings { get; set; }

    public ContentComponent? Component { get; set; }

    [MaxItems]
    public IList<CompositionNode>? Nodes { get; init; }
}
