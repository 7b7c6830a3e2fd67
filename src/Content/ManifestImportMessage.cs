using Dalnonix.Cms.Contracts.V1.DataAnnotations;

namespace Dalnonix.Cms.Contracts.V1.Content;

/// <summary>
/// Message belonging to the <see cref="ManifestImportResult"/>
/// </summary>
/// <param name="Section">The section message relates to</param>
/// <param name="Resource">Resource identifier</param>
/// <param name="Message">The outcome or failure message</param>
public record struct ManifestImportMessage(string Section, string Message, string Resource = null!);
