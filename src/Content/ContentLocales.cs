/*
 * Names the locale-neutral and all-locales markers and tests strings against them ignoring case. A
 * null locale matches neither, which the NotNullWhen attributes express.
 */
using System.Diagnostics.CodeAnalysis;
using System;

namespace Dalnonix.Cms.Contracts.V1.Content;

public static class ContentLocales
{
    public const string Neutral = "NEUTRAL";
    public const string All = "*";

    public static bool IsNeutral([NotNullWhen(true)] string? locale)
    {
        return StringComparer.OrdinalIgnoreCase.Equals(locale, Neutral);
    }

    public static bool IsAll([NotNullWhen(true)] string? locale)
    {
        return StringComparer.OrdinalIgnoreCase.Equals(locale, All);
    }
}
