/*
 * Finds every type in the contracts assembly marked with StringEnumAttribute and checks it through
 * JSON, its TypeDescriptor converter and StringEnumValidationAttribute. Known values are read
 * case-insensitively and keep their canonical spelling. Unknown values are kept as read and
 * written back, but fail validation. A JSON null maps to the type's default instance. A second
 * theory checks validation messages on contract members, including required, unsupported, empty
 * and duplicate values.
 */
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Text.Json;
using Dalnonix.Cms.Contracts.V1;
using Dalnonix.Cms.Contracts.V1.Content;

namespace Dalnonix.Cms.Contracts.Tests;

public class StringEnumTests
{
    /// <summary>
    /// Types are found by reflection over the assembly of IResource, so a new string enum type is
    /// tested without being listed here. Only types that declare the attribute themselves are
    /// included.
    /// </summary>
    public static TheoryData<Type> StringEnums() =>
        [.. typeof(IResource).Assembly.GetTypes().Where(t => t.IsDefined(typeof(StringEnumAttribute), false))];

    [Theory]
    [MemberData(nameof(StringEnums))]
    public void String_enum_converts_through_json_and_type_converter_and_is_validated(Type type)
    {
        var converter = TypeDescriptor.GetConverter(type);
        var attribute = (ValidationAttribute)Activator.CreateInstance(typeof(StringEnumValidationAttribute<>).MakeGenericType(type))!;
        // GetValues is a public static method found by name, and it must return at least one value
        // or the test fails.
        var values = ((IEnumerable)type.GetMethod("GetValues")!.Invoke(null, null)!).Cast<object>().ToList();
        Assert.NotEmpty(values);

        foreach (var value in values)
        {
            var text = value.ToString()!;
            // Reading the upper-case text must give back the canonical spelling.
            var read = JsonSerializer.Deserialize($"\"{text.ToUpperInvariant()}\"", type, Contract.Options)!;
            Assert.Equal(text, read.ToString());
            Assert.Equal(value, JsonSerializer.Deserialize(JsonSerializer.Serialize(value, type, Contract.Options), type, Contract.Options));
            Assert.Equal(text, converter.ConvertFrom(text.ToUpperInvariant())!.ToString());
            Assert.Equal(text, converter.ConvertToString(value));
            // A null validation result means the known value passes.
            Assert.Null(attribute.GetValidationResult(value, new ValidationContext(new object())));
        }

        // An unknown value keeps its text exactly as given, including its casing.
        var unknown = JsonSerializer.Deserialize("\"zzUnknown\"", type, Contract.Options)!;
        Assert.Equal("zzUnknown", unknown.ToString());
        Assert.Equal("\"zzUnknown\"", JsonSerializer.Serialize(unknown, type, Contract.Options));
        Assert.Equal("zzUnknown", converter.ConvertFrom("zzUnknown")!.ToString());
        // A non-null result means the unknown value fails validation even though it was read
        // without error.
        Assert.NotNull(attribute.GetValidationResult(unknown, new ValidationContext(new object())));

        // The default instance equals what a JSON null reads as, and it is written as null.
        Assert.Equal(Activator.CreateInstance(type), JsonSerializer.Deserialize("null", type, Contract.Options));
        Assert.Equal("null", JsonSerializer.Serialize(Activator.CreateInstance(type), type, Contract.Options));

        Assert.True(converter.GetStandardValuesSupported());
        // The standard values are the known values in GetValues order, followed by an empty
        // string.
        Assert.Equal([.. values.Select(v => v.ToString()), ""], converter.GetStandardValues()!.Cast<string>());
    }

    /// <summary>
    /// "_custom" passes as a base type while the long custom name is refused. An empty Application
    /// type gives a required error, but an empty access-entry type with an empty access list
    /// passes. The reviewer message quotes 'application' even though the input was upper-case.
    /// </summary>
    [Theory]
    [InlineData(typeof(Application), """{"key":"site","displayName":"S","type":"desktop","entryPoint":"cms://content/aa3804b8987445a98a890841c844d150"}""", "Type: The Type field does not support the value 'desktop'.")]
    [InlineData(typeof(Application), """{"key":"site","displayName":"S","type":"","entryPoint":"cms://content/aa3804b8987445a98a890841c844d150"}""", "Type: The Type field is required.")]
    [InlineData(typeof(ContentType), """{"key":"page","displayName":"P","baseType":"_custom"}""")]
    [InlineData(typeof(ContentType), """{"key":"page","displayName":"P","baseType":"_abcdefghijabcdefghijabcdefghijabcdefghijabcdefghij"}""", "BaseType: The BaseType field does not support the value '_abcdefghijabcdefghijabcdefghijabcdefghijabcdefghij'.")]
    [InlineData(typeof(ApprovalDefinitionReviewer), """{"type":"APPLICATION","name":"bot"}""", "Type: The Type field does not support the value 'application'.")]
    [InlineData(typeof(AccessControlEntry), """{"type":"user","name":"ann","access":["read",""]}""", "Access: The Access field does not support empty values.")]
    [InlineData(typeof(AccessControlEntry), """{"type":"user","name":"ann","access":["read","READ"]}""", "Access: The Access field does not support duplicate values.")]
    [InlineData(typeof(AccessControlEntry), """{"type":"","name":"ann","access":[]}""")]
    public void String_enum_validation_branches(Type type, string json, params string[] errors)
    {
        Assert.Equal(errors, Contract.Validate(JsonSerializer.Deserialize(json, type, Contract.Options)!));
    }
}
