/*
 * Converts AccessLevel to and from strings for component-model code through the shared string enum
 * converter.
 */
using Dalnonix.Cms.Contracts.V1.Services.TypeConversion;

namespace Dalnonix.Cms.Contracts.V1.Content.Services;

/// <summary>
/// Converts <see cref="AccessLevel"/> to and from <see cref="string"/>.
/// </summary>
internal class AccessLevelTypeConverter : StringEnumTypeConverter<AccessLevel>;
