/*
 * Binds content to a source reference and an optional content type binding. Source defaults to
 * ContentReference.Empty, and its setter rejects null with ArgumentNullException.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Dalnonix.Cms.Contracts.V1.Content.DataAnnotations;

namespace Dalnonix.Cms.Contracts.V1.Content;

public record ContentBinding
{
    public string? ContentTypeBinding { get; set; } = string.Empty;

    [Required(ErrorMessage = "The 'source' field is required."), NotEmpty(DisplayName = "source")]
    public ContentReference Source
    {
        get => field;
        set
        {
            field = value ?? throw new ArgumentNullException(nameof(value));
        }
    } = ContentReference.Empty;
}
