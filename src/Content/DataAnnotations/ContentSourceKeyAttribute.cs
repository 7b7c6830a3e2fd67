/*
 * Validates a content source key with the resource key rules under the display name "key".
 */
namespace Dalnonix.Cms.Contracts.V1.Content.DataAnnotations;

/// <summary>
/// Validates that a string is a resource key identifying a content source.
/// </summary>
[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter, AllowMultiple = false)]
internal sealed class ContentSourceKeyAttribute() : ResourceKeyAttribute("key");
