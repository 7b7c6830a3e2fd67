/*
 * Runs access rights and their entries through JSON reading, validation and writing. A well-formed
 * object must come back unchanged apart from spelling, and each malformed rights object or entry
 * must give exactly one error, as a "Member: message" line.
 */
using Dalnonix.Cms.Contracts.V1.Content;

namespace Dalnonix.Cms.Contracts.Tests;

public class AccessRightsTests
{
    [Fact]
    public void Access_rights_are_read_validated_and_written()
    {
        // The input mixes casing ("ROLE", "READ", "edit"), so the string enums must accept any
        // casing on read and map to their defined values.
        var rights = Contract.Read<AccessRights>("""
            {"key":"aa3804b8987445a98a890841c844d150","entries":[{"type":"ROLE","name":"editors","access":["READ","edit"]}]}
            """);

        Assert.Empty(Contract.Validate(rights));
        var entry = Assert.Single(rights.Entries);
        Assert.Empty(Contract.Validate(entry));
        Assert.Equal(SecurityIdentityType.Role, entry.Type);
        Assert.Equal([AccessLevel.Read, AccessLevel.Edit], entry.Access!);
        // On write, enum values come out in camelCase spelling and resourceType is written as null
        // although the input never set it.
        Assert.Equal("""
            {"key":"aa3804b8987445a98a890841c844d150","resourceType":null,"entries":[{"type":"role","name":"editors","access":["read","edit"]}]}
            """.Trim(), Contract.Write(rights));
    }

    [Theory]
    [InlineData("""{"key":"k","entries":[]}""", "Entries: The 'entries' field must have at least one entry.")]
    [InlineData("""{"key":"k","entries":[null]}""", "Entries: The 'Entries' array contains at least one null value, which is not allowed.")]
    public void Access_rights_refuse_missing_and_null_entries(string json, string error)
    {
        Assert.Equal([error], Contract.Errors<AccessRights>(json));
    }

    [Theory]
    [InlineData("""{"type":"user","name":"ann","access":["owner"]}""", "Access: The Access field does not support the value 'owner'.")]
    [InlineData("""{"type":"user","name":"","access":[]}""", "Name: The 'name' field is required.")]
    public void Access_control_entry_refuses_unknown_level_and_missing_name(string json, string error)
    {
        // The "owner" message has the same form as the string-enum validation attribute's
        // unsupported-value text, so an unknown access level is refused by that attribute.
        Assert.Equal([error], Contract.Errors<AccessControlEntry>(json));
    }
}
