/*
 * Holds one webhook subscription as sent and received through the API: key, display text, HTTPS
 * endpoint, state flags, subscribed event type names, data filters, bearer token and audit fields.
 * Validation attributes bound the key to 3 to 64 letters, digits and dashes and limit text
 * lengths. The parameterless constructor serves deserialization and starts every string and the
 * event type list empty; the copy constructor duplicates another instance, giving it its own lists
 * but sharing the Uri and the filter objects.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Text.Json.Serialization;
using Dalnonix.Cms.Contracts.V1.DataAnnotations;

namespace Dalnonix.Cms.Contracts.V1.Webhooks;

/// <summary>
/// DisplayName gives the readable type name, and the debugger view shows the key with the display
/// name.
/// </summary>
[DisplayName("Webhook Subscription")]
[DebuggerDisplay("{Key} ({DisplayName})")]
internal class WebhookSubscription : IResource
{
    /// <summary>
    /// Initializes a new instance of the <see cref="WebhookSubscription"/> class.
    /// This constructor is required for deserialization.
    /// </summary>
    [JsonConstructor]
    public WebhookSubscription()
    {
        // must be empty initialized to prevent serializing [null] as the value [null] is classified 
        // as a predefined undefined constant.
        Key = "";
        DisplayName = "";
        Description = "";
        BearerToken = "";
        CreatedBy = "";
        LastModifiedBy = "";
        // DataFilters is not set here because its field initializer already gives it an empty
        // list, while Endpoint stays null until assigned.
        EventTypes = []; 
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="WebhookSubscription"/> class by copying the properties of an existing <see cref="WebhookSubscription"/> instance.
    /// </summary>
    /// <remarks>Use this copy constructor to create a new subscription with the same settings as an existing one.</remarks>
    /// <param name="source">The existing <see cref="WebhookSubscription"/> instance to copy.</param>
    /// <exception cref="ArgumentNullException">Thrown if the <paramref name="source"/> is <see langword="null"/>.</exception>
    public WebhookSubscription(WebhookSubscription source)
    {
        // A null source throws before any property is read.
        ArgumentNullException.ThrowIfNull(source);

        Key = source.Key;
        DisplayName = source.DisplayName;
        Description = source.Description;
        Endpoint = source.Endpoint;
        // Init-only properties such as IsVerified, Created and CreatedBy can be assigned here
        // because this is a constructor.
        IsVerified = source.IsVerified;
        IsDisabled = source.IsDisabled;

        // The init accessor copies again with [.. value], so the stored list is a second copy and
        // never the one built here.
        EventTypes = [.. source.EventTypes];
        // Only the list is new: each WebhookDataFilter object is shared with the source, so
        // changing a filter's fields through either instance shows in both.
        DataFilters = [.. source.DataFilters];
        // The token string is copied as held, whether null, a real token or an obscured value.
        BearerToken = source.BearerToken;
        Created = source.Created;
        CreatedBy = source.CreatedBy;
        LastModified = source.LastModified;
        LastModifiedBy = source.LastModifiedBy;
    }

    /// <summary>
    /// Gets or initializes the unique key associated with the webhook.
    /// </summary>
    [RegularExpression(@"^[a-zA-Z0-9-]+$", ErrorMessage = "The key must contain letters, numbers, and dashes.")]
    [MinLength(3, ErrorMessage = "The 'key' field must be a string with a minimum length of 3 characters.")]
    [MaxLength(64, ErrorMessage = "The 'key' field must be a string with a maximum length of 64 characters.")]
    public string Key { get; set; }

    /// <summary>
    /// Gets or sets the name associated with this item.
    /// </summary>
    [Required(ErrorMessage = "The 'displayName' field is required.")]
    [MaxLength(255, ErrorMessage = "The 'displayName' field must be a string with a maximum length of 255 characters.")]
    public string DisplayName { get; set; }

    /// <summary>
    /// Gets or sets the description.
    /// </summary>
    [MaxLength(512, ErrorMessage = "The 'description' field must be a string with a maximum length of 512 characters.")]
    public string Description { get; set; }

    /// <summary>
    /// Gets or sets the endpoint.
    /// </summary>
    [Required(ErrorMessage = "The 'endpoint' field is required.")]
    [WebhookEndpoint]
    public Uri Endpoint { get; set; }

    /// <summary>
    /// Gets a value indicating whether verification was successful.
    /// </summary>
    /// <remarks>
    /// When setting a value to <see langword="false"/>, the webhook will be disabled, otherwise it is enabled.
    /// </remarks>
    public bool IsVerified { get; init; }

    /// <summary>
    /// Gets or sets a value indicating whether webhook is disabled.
    /// </summary>
    /// <remarks>
    /// The initial value is determined by the service implementation and may differ per service.
    /// </remarks>
    public bool IsDisabled { get; set; }

    /// <summary>
    /// Gets a list of subscribed webhook event types.
    /// </summary>
    [MaxItems]
    public IList<string> EventTypes
    {
        get;
        // A null list throws ArgumentNullException; otherwise the items are copied, so later
        // changes to the caller's list do not reach this property.
        init => field = [.. (value ?? throw new ArgumentNullException(nameof(EventTypes)))];
    }

    /// <summary>
    /// Gets or sets the bearer token.
    /// </summary>
    /// <remarks>
    /// This property may hold different values based on context:
    /// <list type="bullet">
    /// <item>
    /// <para><b>Initialization:</b> Can be set to <see langword="null"/> to generate a random token.</para>
    /// </item>
    /// <item>
    /// <para><b>Creation:</b> Always randomly generated. To reuse a token in another service or environment, use the <see cref="BearerToken"/> returned in the response.</para>
    /// </item>
    /// <item>
    /// <para><b>Retrieval:</b> Either <see langword="null"/> or obscured string of defined length.
    /// <list type="bullet">
    /// <item><description><b>Slim view:</b> Always <see langword="null"/>.</description></item>
    /// <item><description><b>Full view:</b> May be <see langword="null"/>; if present, it is obscured for security.</description></item>
    /// </list></para>
    /// </item>
    /// </list>
    /// </remarks>
    public string? BearerToken { get; set; }

    /// <summary>
    /// UTC time the resource is created.
    /// </summary>
    /// <remarks>
    /// Read-only.
    /// </remarks>
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public DateTimeOffset Created { get; init; }

    /// <summary>
    /// Which principal created the resource.
    /// </summary>
    /// <remarks>
    /// Read-only.
    /// </remarks>
    public string CreatedBy { get; init; }

    /// <summary>
    /// UTC time of when the resource was last modified.
    /// </summary>
    /// <remarks>
    /// Read-only.
    /// </remarks>
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public DateTimeOffset LastModified { get; init; }

    /// <summary>
    /// Which principal last modified the resource.
    /// </summary>
    /// <remarks>
    /// Read-only.
    /// </remarks>
    public string LastModifiedBy { get; init; }

    /// <summary>
    /// Validating a subscription with Validator does not descend into these filters, since
    /// DataAnnotations checks only this object's own properties.
    /// </summary>
    public IList<WebhookDataFilter> DataFilters { get; set; } = [];
}
