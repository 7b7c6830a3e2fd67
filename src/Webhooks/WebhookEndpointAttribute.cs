/*
 * Checks that a property value is an absolute Uri with the https scheme. Null passes so presence
 * is left to Required, and a set ErrorMessage replaces the messages for relative and non-HTTPS
 * URIs.
 */
using System.ComponentModel.DataAnnotations;
using Dalnonix.Cms.Contracts.V1.DataAnnotations;

namespace Dalnonix.Cms.Contracts.V1.Webhooks;

internal class WebhookEndpointAttribute : ValidationAttribute
{
    protected override ValidationResult? IsValid(object? value, ValidationContext validationContext)
    {
        if (value is null)
        {
            return ValidationResult.Success;
        }

        if (value is not Uri uri)
        {
            return new ValidationResult($"The endpoint must be a Uri.", validationContext.MemberNames());
        }

        // Runs before the scheme test because Uri.Scheme throws for a relative Uri.
        if (!uri.IsAbsoluteUri)
        {
            return new ValidationResult(ErrorMessage ?? $"The endpoint is not an absolute URI.", validationContext.MemberNames());
        }

        // validate https scheme
        if (uri.Scheme != Uri.UriSchemeHttps)
        {
            return new ValidationResult(ErrorMessage ?? $"The endpoint must use HTTPS scheme.", validationContext.MemberNames());
        }

        return ValidationResult.Success;
    }
}
