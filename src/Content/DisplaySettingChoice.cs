/*
 * Holds a single choice of a display setting, with a required display name of at most 255
 * characters and a sort order, plus a copy constructor.
 */
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Text.Json.Serialization;

namespace Dalnonix.Cms.Contracts.V1.Content;

[DebuggerDisplay("{Key} ({DisplayName})")]
public class DisplaySettingChoice
{
    [Required(ErrorMessage = "The 'displayName' field is required.")]
    [MaxLength(255, ErrorMessage = "The 'displayName' field must be a string with a maximum length of 255 characters.")]
    public string DisplayName { get; set; }

    public int SortOrder { get; set; }

    [JsonConstructor]
    public DisplaySettingChoice()
    {
        DisplayName = "";
    }

    /// <summary>
    /// Copies both fields; a null source throws.
    /// </summary>
    public DisplaySettingChoice(DisplaySettingChoice source)
    {
        ArgumentNullException.ThrowIfNull(source);
        DisplayName = source.DisplayName;
        SortOrder = source.SortOrder;
    }
}
