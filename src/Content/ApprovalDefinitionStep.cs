/*
 * Describes one step of an approval definition: an optional name of at most 255 characters and a
 * list of reviewers that must hold at least one entry, with both rules enforced by data annotation
 * attributes.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Dalnonix.Cms.Contracts.V1.Content.DataAnnotations;
using Dalnonix.Cms.Contracts.V1.DataAnnotations;

namespace Dalnonix.Cms.Contracts.V1.Content;

internal class ApprovalDefinitionStep
{
    [MaxLength(255, ErrorMessage = "The 'name' field must be a string with a maximum length of 255 characters.")]
    public string Name { get; set; } = "";

    [MinLength(1, ErrorMessage = "The 'reviewers' field must have at least one entry.")]
    [NoNullValues, MaxItems]
    public ICollection<ApprovalDefinitionReviewer> Reviewers { get; set; } = new List<ApprovalDefinitionReviewer>();
}
