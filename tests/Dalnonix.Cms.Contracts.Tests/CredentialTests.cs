/*
 * Tests a credential through reading, validation and writing, and checks that each bad key,
 * display name or client secret gives exactly one error. The written form shows that a missing
 * clientSecret is written as null and that createdBy and lastModifiedBy default to empty strings.
 */
using Dalnonix.Cms.Contracts.V1.Security;

namespace Dalnonix.Cms.Contracts.Tests;

public class CredentialTests
{
    [Fact]
    public void Credential_is_read_validated_and_written()
    {
        var credential = Contract.Read<Credential>("""{"key":"ops1","displayName":"Ops Team","clientId":"client"}""");

        Assert.Empty(Contract.Validate(credential));
        // The expected string fixes the member order: key, clientId, clientSecret, displayName,
        // then the audit fields.
        Assert.Equal("""{"key":"ops1","clientId":"client","clientSecret":null,"displayName":"Ops Team","lastModifiedBy":"","createdBy":""}""", Contract.Write(credential));
    }

    /// <summary>
    /// "123" fails for being all digits and "ops-1" fails for the hyphen, and both give the same
    /// message. A whitespace-only clientSecret still counts as manually assigned.
    /// </summary>
    [Theory]
    [InlineData("""{"key":"123","displayName":"Ops"}""", "Key: The credential key must contain at least one letter and only include letters and numbers. It cannot be all numbers.")]
    [InlineData("""{"key":"ops-1","displayName":"Ops"}""", "Key: The credential key must contain at least one letter and only include letters and numbers. It cannot be all numbers.")]
    [InlineData("""{"key":"ops","displayName":""}""", "DisplayName: The 'displayName' field is required.")]
    [InlineData("""{"key":"ops","displayName":" Ops"}""", "DisplayName: The 'displayName' must not start or end with whitespace.")]
    [InlineData("""{"key":"ops","displayName":"Ops","clientSecret":" "}""", "ClientSecret: The 'clientSecret' cannot be assigned manually. It will be automatically generated when the credential is created.")]
    public void Credential_rules_refuse_bad_values(string json, string error)
    {
        Assert.Equal([error], Contract.Errors<Credential>(json));
    }
}
