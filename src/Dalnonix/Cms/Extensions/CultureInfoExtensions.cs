/*
 * Helpers for turning culture names into CultureInfo objects and checking them. TryGet treats null
 * or empty as the invariant culture only when asked, and otherwise lets the CultureInfo
 * constructor decide. IsValidName adds a length bound of 2 to 17 characters and a simplified BCP
 * 47 pattern before trying to build the culture.
 */
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Dalnonix.Cms.Extensions;

internal static partial class CultureInfoExtensions
{
    private const int MinimumCultureLength = 2;
    private const int MaximumCultureLength = 17;

    /// <summary>
    /// Simplified validation of 'culture-tag' in BCP47 format.
    /// </summary>
    [GeneratedRegex("^[a-zA-Z]{2,3}(-[a-zA-Z]{4})?(-([a-zA-Z]{2}|[0-9]{3}))?(-([a-zA-Z0-9]{5,8}|[0-9][a-zA-Z0-9]{3}))*$", RegexOptions.CultureInvariant)]
    private static partial Regex Bcp47Regex { get; }

    /// <summary>
    /// Returns true if <paramref name="culture"/> is <see langword="null"/> or <see cref="CultureInfo.InvariantCulture"/>.
    /// </summary>
    public static bool IsNullOrInvariant(CultureInfo? culture)
    {
        return culture is null || culture.Equals(CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Tries to get <see cref="CultureInfo"/> for <paramref name="name"/>.
    /// </summary>
    /// <param name="name">The name of the culture, or null, or an empty string ("").</param>
    /// <param name="culture">Resulting culture.</param>
    public static bool TryGet(string? name, [MaybeNullWhen(false)] out CultureInfo culture)
    {
        // Passes false, so a null or empty name always fails here instead of giving the invariant
        // culture.
        return TryGet(name, false, out culture);
    }

    /// <summary>
    /// Tries to get <see cref="CultureInfo"/> for <paramref name="name"/>.
    /// </summary>
    /// <param name="name">The name of the culture, or null, or an empty string ("").</param>
    /// <param name="mayBeInvariant">Whether <paramref name="name"/> may be <see langword="null"/> or an empty string.</param>
    /// <param name="culture">Resulting culture.</param>
    public static bool TryGet(string? name, bool mayBeInvariant, [MaybeNullWhen(false)] out CultureInfo? culture)
    {
        // With mayBeInvariant false, null or empty falls through to the failure at the end.
        if (string.IsNullOrEmpty(name))
        {
            if (mayBeInvariant)
            {
                culture = CultureInfo.InvariantCulture;
                return true;
            }
        }
        else
        {
            try
            {
                // useUserOverride is false, so the culture's settings come from the runtime's
                // data, not from the current user's customisations.
                culture = new CultureInfo(name, false);
                return true;
            }
            catch (CultureNotFoundException)
            {
            }
        }

        culture = null;
        return false;
    }

    /// <summary>
    /// Validates the <paramref name="name"/> of a known culture.
    /// </summary>
    public static bool IsValidName(this string? name, bool mayBeInvariant = false)
    {
        if (string.IsNullOrEmpty(name))
        {
            return mayBeInvariant;
        }

        var length = name.Length;
        // Cheap checks run first: "e" (1 character) or a 20-character name is rejected without
        // running the regex or building a culture.
        if (length < MinimumCultureLength || length > MaximumCultureLength)
        {
            return false;
        }

        // The pattern is language, optional script, optional region, then variants: "zh-Hans-CN"
        // passes, while "en_US" fails because of the underscore.
        if (Bcp47Regex.IsMatch(name) == false)
        {
            return false;
        }

        try
        {
            _ = new CultureInfo(name, false);
            return true;
        }
        catch (CultureNotFoundException)
        {
        }

        return false;
    }
}
