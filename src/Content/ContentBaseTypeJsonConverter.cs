/*
 * Reads and writes ContentBaseType as a JSON string through the shared string enum converter.
 */
using Dalnonix.Cms.Contracts.V1.Services.TypeConversion;

namespace Dalnonix.Cms.Contracts.V1.Content;

/// <summary>
/// Converts <see cref="ContentBaseType"/> to and from a JSON string.
/// </summary>
internal class ContentBaseTypeJsonConverter : StringEnumJsonConverter<ContentBaseType>;
