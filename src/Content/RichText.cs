/*
 * Wraps optional HTML text, null by default, compared by value.
 */
namespace Dalnonix.Cms.Contracts.V1.Content;

public record RichText(string? Html = null);
