/*
 * Describes one webhook event type by resource, action, version, display text and an optional data
 * schema Uri; debugger views show its EventType.
 */
using System.Diagnostics;

namespace Dalnonix.Cms.Contracts.V1.Webhooks;

[DebuggerDisplay("{EventType}")]
internal class WebhookDefinition
{
    public string EventType { get; init; } = "";
    public string ResourceName { get; set; } = "";
    public string Action { get; set; } = "";
    public string Version { get; set; } = "";
    public string DisplayName { get; set; } = "";
    public string Description { get; set; } = "";
    public Uri? DataSchema { get; set; }
}
