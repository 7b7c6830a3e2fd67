/*
 * Checks approval definitions down to their steps and reviewers. A nested definition must validate
 * at each level and write requireComment back in lowercase. Bad steps, undefined comment actions,
 * refused reviewer types and malformed or duplicate locales must each give exactly one error.
 */
using Dalnonix.Cms.Contracts.V1.Content;

namespace Dalnonix.Cms.Contracts.Tests;

public class ApprovalDefinitionTests
{
    [Fact]
    public void Approval_definition_with_steps_and_reviewers_is_read_and_validated()
    {
        var definition = Contract.Read<ApprovalDefinition>("""
            {"key":"news","isEnabled":true,"requireComment":["REJECT"],
             "steps":[{"name":"Review","reviewers":[{"type":"role","name":"editors","locales":["en","sv-SE"]}]}]}
            """);

        Assert.Empty(Contract.Validate(definition));
        // "REJECT" is read without regard to case into the defined ApprovalAction.Reject.
        Assert.Equal([ApprovalAction.Reject], definition.RequireComment!);
        var step = Assert.Single(definition.Steps);
        Assert.Empty(Contract.Validate(step));
        var reviewer = Assert.Single(step.Reviewers);
        Assert.Empty(Contract.Validate(reviewer));
        Assert.Equal(SecurityIdentityType.Role, reviewer.Type);
        Assert.Contains("\"requireComment\":[\"reject\"]", Contract.Write(definition));
    }

    [Theory]
    [InlineData("""{"key":"news","steps":[]}""", "Steps: The 'steps' field must have at least one entry.")]
    [InlineData("""{"key":"news","steps":[null]}""", "Steps: The 'Steps' array contains at least one null value, which is not allowed.")]
    [InlineData("""{"key":"news","requireComment":["escalate"],"steps":[{"reviewers":[]}]}""", "RequireComment: The RequireComment field does not support the value 'escalate'.")]
    public void Approval_definition_rules_refuse_bad_values(string json, string error)
    {
        Assert.Equal([error], Contract.Errors<ApprovalDefinition>(json));
    }

    [Theory]
    [InlineData("""{"type":"APPLICATION","name":"bot"}""", "Type: The Type field does not support the value 'application'.")]
    [InlineData("""{"type":"role","name":"editors","locales":["en","EN"]}""", "Locales: The provided locale 'EN' is duplicated. Each locale must be unique.")]
    [InlineData("""{"type":"role","name":"editors","locales":["en_US"]}""", "Locales: The provided locale 'en_US' is invalid. Locale must be a valid IETF BCP-47 language tag.")]
    [InlineData("""{"type":"role","name":"editors","locales":[]}""", "Locales: The 'locales' field must have at least one entry.")]
    public void Reviewer_rules_refuse_bad_values(string json, string error)
    {
        Assert.Equal([error], Contract.Errors<ApprovalDefinitionReviewer>(json));
    }
}
