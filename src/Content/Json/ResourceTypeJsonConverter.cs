/*
 * Reads and writes ResourceType as a JSON string through the shared string enum converter.
 */
using Dalnonix.Cms.Contracts.V1.Services.TypeConversion;

namespace Dalnonix.Cms.Contracts.V1.Content.Json;

/// <summary>
/// Converts <see cref="ResourceType"/> to and from a JSON string.
/// </summary>
internal class ResourceTypeJsonConverter : StringEnumJsonConverter<ResourceType>;
