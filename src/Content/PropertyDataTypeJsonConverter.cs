/*
 * Reads and writes PropertyDataType as a JSON string through the shared string enum converter.
 */
using Dalnonix.Cms.Contracts.V1.Services.TypeConversion;

namespace Dalnonix.Cms.Contracts.V1.Content;

/// <summary>
/// Converts <see cref="PropertyDataType"/> to and from a JSON string.
/// </summary>
internal class PropertyDataTypeJsonConverter : StringEnumJsonConverter<PropertyDataType>;
