/*
 * Describes one condition on webhook event data: the field to test, the operator to apply and
 * between 1 and 20 string values to compare against, each rule checked by data annotations with
 * its own message.
 */
using System.ComponentModel.DataAnnotations;

namespace Dalnonix.Cms.Contracts.V1.Webhooks;

internal class WebhookDataFilter
{
    [Required(ErrorMessage = "The 'field' field is required.")]
    public string Field { get; set; } = string.Empty;

    [Required(ErrorMessage = "The 'operator' field is required and must be a valid operator.")]
    [StringEnumValidation<WebhookFilterOperator>]
    public WebhookFilterOperator Operator { get; set; } = default!;

    [MaxLength(20, ErrorMessage = "The 'values' field must be an array type with a maximum length of '{1}'.")]
    [MinLength(1, ErrorMessage = "The 'values' field must be an array with a minimum length of '{1}'.")]
    [Required(ErrorMessage = "The 'values' field is required.")]
    public IList<string> Values { get; set; } = [];
}
