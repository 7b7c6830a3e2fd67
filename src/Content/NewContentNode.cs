/*
 * Extends a content node with its first content version, built by copying an existing node.
 */
using System.Text.Json.Serialization;

namespace Dalnonix.Cms.Contracts.V1.Content;

/// <summary>
/// A node belonging to the <see cref="Content"/> tree structure.
/// </summary>
public class NewContentNode : ContentNode
{
    /// <summary>
    /// Instantiates the node from an existing node and content version
    /// </summary>
    /// <param name="node"></param>
    /// <param name="initialVersion"></param>
    public NewContentNode(ContentNode node, ContentVersion initialVersion) : base(node)
    {
        // A null version throws before the object can exist without one.
        ArgumentNullException.ThrowIfNull(initialVersion);
        InitialVersion = initialVersion;
    }

    /// <summary>
    /// A draft content version
    /// </summary>
    [JsonPropertyOrder(100)]
    public ContentVersion InitialVersion { get; }
}
