/*
 * Describes an approval definition for a resource: whether approval is enabled, whether authors
 * may approve their own changes, which actions need a comment, and the ordered steps. The
 * parameterless constructor fills every collection and string for JSON binding. The copy
 * constructor builds new collections for the comment actions and the steps, while sharing the step
 * objects with the source. Attributes on the collections bound their size and forbid null steps or
 * an empty step list.
 */
using Dalnonix.Cms.Contracts.V1.Content.DataAnnotations;
using Dalnonix.Cms.Contracts.V1.DataAnnotations;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace Dalnonix.Cms.Contracts.V1.Content;

/// <summary>
/// Implements IResource with real audit properties but has no IValidatableObject step, so all its
/// rules come from attributes.
/// </summary>
internal class ApprovalDefinition : IResource
{
    [JsonConstructor]
    public ApprovalDefinition()
    {
        Key = "";
        // Steps starts empty, which fails MinLength(1) until a step is added.
        Steps = [];
        // DateTimeOffset.MinValue equals the default value, so WhenWritingDefault leaves these
        // fields out of the output until they hold another value.
        Created = DateTimeOffset.MinValue;
        CreatedBy = "";
        LastModified = DateTimeOffset.MinValue;
        LastModifiedBy = "";
        // RequireComment starts empty rather than null, even though the property allows null.
        RequireComment = [];
    }

    public ApprovalDefinition(ApprovalDefinition source)
    {
        ArgumentNullException.ThrowIfNull(source);

        Key = source.Key;
        ResourceType = source.ResourceType;
        IsEnabled = source.IsEnabled;
        AllowSelfApproval = source.AllowSelfApproval;
        IsInherited = source.IsInherited;
        // A null RequireComment stays null. Otherwise the spread enumerates it into a new
        // collection, so [approve, reject] is copied, and later edits to the source's sequence do
        // not reach this one.
        RequireComment = source.RequireComment is null ? null : [.. source.RequireComment];

        // A new list in step order: steps 1, 2 and 3 land at indexes 0, 1 and 2, and the step
        // objects themselves are shared with the source.
        Steps = [.. source.Steps];
        // The audit values are carried over, so the copy keeps the creation and modification data
        // the source holds.
        Created = source.Created;
        CreatedBy = source.CreatedBy;
        LastModified = source.LastModified;
        LastModifiedBy = source.LastModifiedBy;
    }

    /// <summary>
    /// Gets or sets the unique key of the approval definition.
    /// </summary>
    /// <remarks>
    /// This value is required and must be unique across all approval definitions.
    /// It identifies the approval definition in URIs and API calls.
    /// </remarks>
    public string Key { get; set; }

    public ResourceType ResourceType { get; init; }

    /// <summary>
    /// Gets or sets a value indicating whether this approval definition is enabled.
    /// </summary>
    /// <remarks>
    /// When <see langword="true"/>, the workflow instances associated with this approval definition are applied
    /// when content is modified. When <see langword="false"/>, changes are applied directly without approval.
    /// </remarks>
    public bool IsEnabled { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether users can approve their own changes.
    /// </summary>
    /// <remarks>
    /// <para>
    /// When <see langword="true"/>, users can approve their own changes even if they are not part
    /// of the review for the approval definition. When <see langword="false"/>, only other users
    /// in the organization have permission to approve the changes.
    /// </para>
    /// </remarks>
    public bool AllowSelfApproval { get; set; }

    /// <summary>
    /// Gets or sets the approval actions that require a comment before they can be applied.
    /// </summary>
    /// <remarks>
    /// <para>
    /// When an action is included in this collection, users must provide a comment when
    /// taking that action.
    /// </para>
    /// </remarks>
    [StringEnumValidation<ApprovalAction>(AllowEmptyValues = true)]
    [MaxItems]
    public IEnumerable<ApprovalAction>? RequireComment { get; set; }

    /// <summary>
    /// Gets or sets the steps that define the approval process.
    /// </summary>
    /// <remarks>
    /// Contains one or more <see cref="ApprovalDefinitionStep"/> elements. Each step defines a stage
    /// in the approval process with its own rules for who can approve changes.
    /// </remarks>
    [MinLength(1, ErrorMessage = "The 'steps' field must have at least one entry.")]
    [NoNullValues]
    [MaxItems]
    public IList<ApprovalDefinitionStep> Steps { get; set; }

    /// <summary>
    /// Gets a value indicating whether the approval definition is configured locally or inherited from another resource.
    /// </summary>
    /// <remarks>
    /// This property indicates if the approval definition settings are inherited from another resource.
    /// When <see langword="true"/>, the settings are inherited and modifications must be done on the parent resource.
    /// </remarks>
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public bool IsInherited { get; init; }

    /// <summary>
    /// Gets the creation date and time.
    /// </summary>
    /// <remarks>
    /// This property is automatically maintained by the server. Client-provided values are ignored.
    /// A default value indicates the resource has not been persisted.
    /// </remarks>
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public DateTimeOffset Created { get; init; }

    /// <summary>
    /// Gets the creation author identity.
    /// </summary>
    /// <remarks>
    /// This property is automatically maintained by the server. Client-provided values are ignored.
    /// The value represents the identifier of the user who created the resource.
    /// </remarks>
    public string CreatedBy { get; init; }

    /// <summary>
    /// Gets the last modification date and time.
    /// </summary>
    /// <remarks>
    /// This property is automatically maintained by the server. Client-provided values are ignored.
    /// A default value indicates the resource has not been persisted.
    /// </remarks>
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public DateTimeOffset LastModified { get; init; }

    /// <summary>
    /// Gets the last modification author identity.
    /// </summary>
    /// <remarks>
    /// This property is automatically maintained by the server. Client-provided values are ignored.
    /// The value represents the identifier of the user who last modified the resource.
    /// </remarks>
    public string LastModifiedBy { get; init; }
}
