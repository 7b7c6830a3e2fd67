using System.Text.Json.Serialization;

namespace Dalnonix.Cms.Contracts.V1.Content;

/// <summary>
/// A class outlining rows outcome annotated with rows submitted
/// </summary>
public class ManifestImportResult
{
    /// <summary>
    /// Outcome messages
    /// </summary>
    public ICollection<ManifestImportMessage> Outcomes { get; } = new List<ManifestImportMessage>();

    /// <summary>
    /// Failure messages
    /// </summary>
    public ICollection<ManifestImportMessage> Errors { get; } = new List<ManifestImportMessage>();

    /// <summary>
    /// Constructor for the <see cref="ManifestImportResult" />
    /// </summary>
    public ManifestImportResult()
    {
    }
}
