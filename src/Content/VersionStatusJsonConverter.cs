/*
 * Reads and writes VersionStatus as a JSON string through the shared string enum converter.
 */
using Dalnonix.Cms.Contracts.V1.Services.TypeConversion;

namespace Dalnonix.Cms.Contracts.V1.Content;

/// <summary>
/// Converts <see cref="VersionStatus"/> to and from a JSON string.
/// </summary>
internal class VersionStatusJsonConverter : StringEnumJsonConverter<VersionStatus>;
