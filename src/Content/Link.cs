/*
 * Carries a hyperlink's URL, anchor attributes and display strings. Attribute names are matched
 * ignoring case; the three strings default to empty rather than null.
 */
using System.Text.Json.Serialization;

using Dalnonix.Cms.Contracts.V1.DataAnnotations;

namespace Dalnonix.Cms.Contracts.V1.Content;

/// <summary>
/// A class to hold the link data
/// </summary>
public class Link
{
    /// <summary>
    /// The target URL of this hyperlink
    /// </summary>
    public required Uri Url { get; set; }

    /// <summary>
    /// A valid attributes for the anchor element, such as 'target', 'rel' and 'style'
    /// </summary>
    [JsonObjectCreationHandling(JsonObjectCreationHandling.Populate)]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    [MaxItems(100)]
    public required IDictionary<string, string> Attributes
    {
        get => _attributes;
        // Copies the input into a new case-insensitive dictionary, so "Rel" and "rel" reach one
        // entry; a null input throws, and input keys differing only by case make ToDictionary
        // throw ArgumentException.
        init => _attributes = value?.ToDictionary(StringComparer.OrdinalIgnoreCase)
            ?? throw new ArgumentNullException(nameof(value));
    }
    readonly IDictionary<string, string> _attributes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Specifies the frame or window in which to open the link, such as '_blank', '_self', '_parent' and '_top'
    /// </summary>
    public string Target { get; set; } = "";

    /// <summary>
    /// Additional information which specifies the title of the link
    /// </summary>
    public string Title { get; set; } = "";

    /// <summary>
    /// The text for the link
    /// </summary>
    public string Text { get; set; } = "";
}
