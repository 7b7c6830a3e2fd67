/*
 * Defines keys that name predefined string formats as compile-time constants. They range from
 * plain digits to digits with hyphens, braces or parentheses, plus an undefined value.
 */
namespace Dalnonix.Cms.Contracts.V1.Content;

/// <summary>
/// Provides a list of keys to indicate the type and pattern of a predefined string format.
/// </summary>
internal static class KeyFormatKeys
{
    public const string Digits = "digits";

    public const string DigitsWithHyphens = "digitsWithHyphens";

    public const string DigitsWithHyphensAndBraces = "digitsWithHyphensAndBraces";

    public const string DigitsWithHyphensAndParentheses = "digitsWithHyphensAndParentheses";

    public const string DigitsWithThreeHyphens = "digitsWithThreeHyphens";

    public const string Undefined = "undefined";
}
