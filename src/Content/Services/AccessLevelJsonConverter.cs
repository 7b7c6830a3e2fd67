/*
 * Reads and writes AccessLevel as a JSON string through the shared string enum converter.
 */
using Dalnonix.Cms.Contracts.V1.Services.TypeConversion;

namespace Dalnonix.Cms.Contracts.V1.Content.Services;

/// <summary>
/// Converts <see cref="AccessLevel"/> to and from a JSON string.
/// </summary>
internal class AccessLevelJsonConverter : StringEnumJsonConverter<AccessLevel>;
