/*
 * Covers display templates. A valid template and its settings validate, and the copy constructor
 * clones settings and each of their choices. The validation rules tie a template to exactly one of
 * node type, base type or content type. Settings and choices are looked up in other cases to show
 * that case-insensitive keys survive copying.
 */
using Dalnonix.Cms.Contracts.V1.Content;

namespace Dalnonix.Cms.Contracts.Tests;

public class DisplayTemplateTests
{
    [Fact]
    public void Display_template_is_validated_and_copied()
    {
        var template = Contract.Read<DisplayTemplate>("""
            {"key":"wide","displayName":"Wide","baseType":"_section",
             "settings":{"Width":{"displayName":"Width","choices":{"full":{"displayName":"Full"},"half":{"displayName":"Half"}}}}}
            """);
        Assert.Empty(Contract.Validate(template));
        // "width" finds the "Width" setting. Validating the template alone does not reach this
        // nested object, so it is validated separately.
        var setting = template.Settings["width"];
        Assert.Empty(Contract.Validate(setting));

        var copy = new DisplayTemplate(template);
        // Both the setting and its choices are new instances in the copy, found again with "WIDTH"
        // and "FULL".
        Assert.NotSame(setting, copy.Settings["WIDTH"]);
        Assert.NotSame(setting.Choices["full"], copy.Settings["width"].Choices["FULL"]);
        Assert.Equal("Full", copy.Settings["width"].Choices["full"].DisplayName);
    }

    /// <summary>
    /// Each case reports on a different member. No target, or all three targets, is reported on
    /// NodeType. Node plus base type is reported on BaseType. Node plus content type, and base plus
    /// content type, are reported on ContentType. All three together still give a single error.
    /// </summary>
    [Theory]
    [InlineData("""{"key":"tpl","displayName":"T","nodeType":"hero"}""")]
    [InlineData("""{"key":"tpl","displayName":"T","contentType":"article"}""")]
    [InlineData("""{"key":"tpl","displayName":"T"}""", "NodeType: The display template 'tpl' must be associated with a node type, base type or content type.")]
    [InlineData("""{"key":"tpl","displayName":"T","nodeType":"hero","baseType":"_page","contentType":"article"}""", "NodeType: The display template 'tpl' is associated with multiple types. Templates can only be associated with a single type.")]
    [InlineData("""{"key":"tpl","displayName":"T","nodeType":"hero","baseType":"_page"}""", "BaseType: The display template 'tpl' is associated with both a node type and a base type. Templates can only be associated with a single type.")]
    [InlineData("""{"key":"tpl","displayName":"T","nodeType":"hero","contentType":"article"}""", "ContentType: The display template 'tpl' is associated with both a node type and a content type. Templates can only be associated with a single type.")]
    [InlineData("""{"key":"tpl","displayName":"T","baseType":"_page","contentType":"article"}""", "ContentType: The display template 'tpl' is associated with both a base type and a content type. Templates can only be associated with a single type.")]
    [InlineData("""{"key":"tpl","displayName":"T","nodeType":"hero","settings":{"9w":{"displayName":"W"}}}""", "Settings: The settings object contains an invalid field '9w'. Field names must start with a non-numerical character and only contain alphanumerical characters or underscore.")]
    public void Template_is_tied_to_exactly_one_target_with_valid_setting_keys(string json, params string[] errors)
    {
        // With params, a case that lists no errors means the JSON must validate cleanly.
        Assert.Equal(errors, Contract.Errors<DisplayTemplate>(json));
    }

    [Fact]
    public void Setting_choice_keys_are_resource_keys()
    {
        // A one-character choice key "x" is refused for length, whereas setting keys are checked
        // only for their first character and allowed characters.
        var errors = Contract.Errors<DisplaySetting>("""{"displayName":"Width","choices":{"x":{"displayName":"X"}}}""");

        Assert.Equal(["Choices: The choices object contains a field whose name 'x' does not meet the minimum length requirement of 2 characters."], errors);
    }
}
