/*
 * Reads and writes UrlScheme as a JSON string through the shared string enum converter.
 */
using Dalnonix.Cms.Contracts.V1.Services.TypeConversion;

namespace Dalnonix.Cms.Contracts.V1.Content;

/// <summary>
/// Converts <see cref="UrlScheme"/> to and from a JSON string.
/// </summary>
internal class UrlSchemeJsonConverter : StringEnumJsonConverter<UrlScheme>;
