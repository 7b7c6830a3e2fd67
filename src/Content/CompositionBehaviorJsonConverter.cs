/*
 * Reads and writes CompositionBehavior as a JSON string through the shared string enum converter.
 */
using Dalnonix.Cms.Contracts.V1.Services.TypeConversion;

namespace Dalnonix.Cms.Contracts.V1.Content;

/// <summary>
/// Converts <see cref="CompositionBehavior"/> to and from a JSON string.
/// </summary>
internal class CompositionBehaviorJsonConverter : StringEnumJsonConverter<CompositionBehavior>;
