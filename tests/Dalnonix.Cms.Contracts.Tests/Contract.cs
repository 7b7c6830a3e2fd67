/*
 * Goes through a contract as a caller does: JSON in with the web defaults, DataAnnotations
 * validation of all properties, JSON out.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.Json;

namespace Dalnonix.Cms.Contracts.Tests;

internal static class Contract
{
    public static readonly JsonSerializerOptions Options = new(JsonSerializerDefaults.Web);

    public static T Read<T>(string json) => JsonSerializer.Deserialize<T>(json, Options)!;

    public static string Write<T>(T value) => JsonSerializer.Serialize(value, Options);

    /// <summary>
    /// Returns each error as "member: message", or an empty list when the object is valid.
    /// </summary>
    public static List<string> Validate(object value)
    {
        var results = new List<ValidationResult>();
        Validator.TryValidateObject(value, new ValidationContext(value), results, validateAllProperties: true);
        return [.. results.Select(r => $"{string.Join(",", r.MemberNames)}: {r.ErrorMessage}")];
    }

    /// <summary>
    /// Reads the JSON and returns the errors that validation gives.
    /// </summary>
    public static List<string> Errors<T>(string json) => Validate(Read<T>(json)!);
}
