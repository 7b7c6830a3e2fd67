/*
 * Turns the context's member name into the member list that a ValidationResult expects.
 */
using System.ComponentModel.DataAnnotations;

namespace Dalnonix.Cms.Contracts.V1.DataAnnotations;

internal static class ValidationContextExtensions
{
    /// <summary>
    /// Gets the member names to report in a validation result, or <see langword="null"/> if no member is validated.
    /// </summary>
    public static IEnumerable<string>? MemberNames(this ValidationContext validationContext)
    {
        // Without a member name, returning null keeps the result from naming any member instead of
        // listing a null one.
        if (validationContext.MemberName is null)
            return null;

        return [validationContext.MemberName];
    }
}
