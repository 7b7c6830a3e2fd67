/*
 * Reads and writes KeyFormat as a JSON string through the shared string enum converter.
 */
using Dalnonix.Cms.Contracts.V1.Services.TypeConversion;

namespace Dalnonix.Cms.Contracts.V1.Content;

/// <summary>
/// Converts <see cref="KeyFormat"/> to and from a JSON string.
/// </summary>
internal class KeyFormatJsonConverter : StringEnumJsonConverter<KeyFormat>;
