/*
 * Converts VersionStatus to and from strings for component-model code through the shared string enum
 * converter.
 */
using Dalnonix.Cms.Contracts.V1.Services.TypeConversion;

namespace Dalnonix.Cms.Contracts.V1.Content;

/// <summary>
/// Converts <see cref="VersionStatus"/> to and from <see cref="string"/>.
/// </summary>
internal class VersionStatusTypeConverter : StringEnumTypeConverter<VersionStatus>;
