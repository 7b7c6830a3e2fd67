/*
 * Converts PropertyDisplayMode to and from strings for component-model code through the shared string enum
 * converter.
 */
using Dalnonix.Cms.Contracts.V1.Services.TypeConversion;

namespace Dalnonix.Cms.Contracts.V1.Content.Json;

/// <summary>
/// Converts <see cref="PropertyDisplayMode"/> to and from <see cref="string"/>.
/// </summary>
internal class PropertyDisplayModeTypeConverter : StringEnumTypeConverter<PropertyDisplayMode>;
