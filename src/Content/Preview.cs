using System.Text.Json.Serialization;
namespace Dalnonix.Cms.Contracts.V1.Content;

/// <summary>
/// A class that contains the preview link data
/// </summary>
public class Preview
{
    /// <summary>
    /// The content preview application identity
    /// </summary>
    public string Application { get; init; } = "";

    /// <summary>
    /// The target URL of this hyperlink
    /// </summary>
    public string Url { get; init; } = "";

    /// <inheritdoc cref="Preview"/>
    [JsonConstructor]
    public Preview()
    {
        
    }
}
