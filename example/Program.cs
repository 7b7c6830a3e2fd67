/*
 * Does a caller's part with the contracts: reads a JSON body into the contract type of the given
 * simple name, validates it with DataAnnotations and writes it back as indented JSON.
 * Usage: dotnet run --project example -- <TypeName> <file.json>
 */
using System.ComponentModel.DataAnnotations;
using System.Text.Json;
using Dalnonix.Cms.Contracts.V1;

if (args.Length != 2)
{
    Console.Error.WriteLine("Usage: dotnet run --project example -- <TypeName> <file.json>");
    return 2;
}

var type = typeof(IResource).Assembly.GetTypes().SingleOrDefault(t => t.Name == args[0]);
if (type is null)
{
    Console.Error.WriteLine($"No contract type is named '{args[0]}'.");
    return 2;
}

var options = new JsonSerializerOptions(JsonSerializerDefaults.Web) { WriteIndented = true };
object? body;
try
{
    body = JsonSerializer.Deserialize(File.ReadAllText(args[1]), type, options);
}
catch (Exception ex) when (ex is JsonException or ArgumentException or NotSupportedException or InvalidOperationException)
{
    // The serializer refuses the body, a setter refuses a value, or the type can't be built.
    Console.WriteLine(ex.Message);
    return 1;
}

if (body is null)
{
    Console.WriteLine("The body is null.");
    return 1;
}

var results = new List<ValidationResult>();
if (Validator.TryValidateObject(body, new ValidationContext(body), results, validateAllProperties: true))
{
    Console.WriteLine("valid");
}

foreach (var result in results)
{
    Console.WriteLine($"{string.Join(", ", result.MemberNames)}: {result.ErrorMessage}");
}

Console.WriteLine(JsonSerializer.Serialize(body, type, options));
return results.Count == 0 ? 0 : 1;
