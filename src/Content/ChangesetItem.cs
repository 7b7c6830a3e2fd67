/*
 * Names one content version included in a changeset, with its locale and an optional category of
 * at most 255 characters. Content and version are required.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace Dalnonix.Cms.Contracts.V1.Content;

internal class ChangesetItem
{
    [JsonConstructor]
    public ChangesetItem()
    {
        Content = "";
        Version = "";
        Locale = "";
        Category = "";
    }

    /// <summary>
    /// Locale is init-only, so constructors and object initializers are the only places where it
    /// can be set.
    /// </summary>
    public ChangesetItem(ChangesetItem source)
    {
        ArgumentNullException.ThrowIfNull(source);
        Content = source.Content;
        Version = source.Version;
        Locale = source.Locale;
        Category = source.Category;
    }

    [Required(ErrorMessage = "The 'content' field is required.")]
    public string Content { get; set; }

    [Required(ErrorMessage = "The 'version' field is required.")]
    public string Version { get; set; }

    public string Locale { get; init; }

    [MaxLength(255, ErrorMessage = "The 'category' field must be a string with a maximum length of 255 characters.")]
    public string Category { get; set; }
}
