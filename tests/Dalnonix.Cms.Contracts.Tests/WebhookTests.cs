/*
 * Tests for the webhook contracts. JSON is read with Contract.Read, checked with
 * Contract.Validate, written back with Contract.Write, and invalid input is checked through the
 * messages that Contract.Errors returns.
 */
using System.ComponentModel;
using Dalnonix.Cms.Contracts.V1.Webhooks;

namespace Dalnonix.Cms.Contracts.Tests;

public class WebhookTests
{
    [Fact]
    public void Subscription_with_filters_is_read_validated_and_written()
    {
        // The operator is given in upper case as "STRINGIN", so this read tests case-insensitive
        // operator parsing.
        var subscription = Contract.Read<WebhookSubscription>("""
            {"key":"order-hook","displayName":"Orders","endpoint":"https://example.com/hook","eventTypes":["content.published"],
             "dataFilters":[{"field":"contentType","operator":"STRINGIN","values":["article"]}]}
            """);

        Assert.Empty(Contract.Validate(subscription));
        // Assert.Single fails unless there is exactly one filter, and it returns that filter.
        var filter = Assert.Single(subscription.DataFilters);
        Assert.Empty(Contract.Validate(filter));
        Assert.Equal(WebhookFilterOperator.StringIn, filter.Operator);
        // This checks the enum's type converter on its own, apart from JSON reading, with the
        // lower-case "numberin".
        Assert.Equal(WebhookFilterOperator.NumberIn, TypeDescriptor.GetConverter(typeof(WebhookFilterOperator)).ConvertFrom("numberin"));
        // The output must hold the camel-case "stringIn" even though the input was "STRINGIN".
        // This is a substring match, so the rest of the subscription JSON is not checked.
        Assert.Contains("""{"field":"contentType","operator":"stringIn","values":["article"]}""", Contract.Write(subscription));
    }

    [Theory]
    [InlineData("""{"key":"ab","displayName":"D","endpoint":"https://example.com"}""", "Key: The 'key' field must be a string with a minimum length of 3 characters.")]
    [InlineData("""{"key":"a_b","displayName":"D","endpoint":"https://example.com"}""", "Key: The key must contain letters, numbers, and dashes.")]
    [InlineData("""{"key":"abc","displayName":"","endpoint":"https://example.com"}""", "DisplayName: The 'displayName' field is required.")]
    [InlineData("""{"key":"abc","displayName":"D","endpoint":"http://example.com"}""", "Endpoint: The endpoint must use HTTPS scheme.")]
    [InlineData("""{"key":"abc","displayName":"D","endpoint":"hooks/in"}""", "Endpoint: The endpoint is not an absolute URI.")]
    [InlineData("""{"key":"abc","displayName":"D"}""", "Endpoint: The 'endpoint' field is required.")]
    public void Subscription_rules_refuse_bad_values(string json, string error)
    {
        // Each case must produce exactly one error, formatted "Member: message". For example, key
        // "ab" has two characters, one below the minimum of three.
        Assert.Equal([error], Contract.Errors<WebhookSubscription>(json));
    }

    [Theory]
    [InlineData("""{"operator":"StringIn","values":["a"]}""", "Field: The 'field' field is required.")]
    [InlineData("""{"field":"f","values":["a"]}""", "Operator: The Operator field is required.")]
    [InlineData("""{"field":"f","operator":"StringIn","values":[]}""", "Values: The 'values' field must be an array with a minimum length of '1'.")]
    [InlineData("""{"field":"f","operator":"StringIn","values":["1","2","3","4","5","6","7","8","9","10","11","12","13","14","15","16","17","18","19","20","21"]}""", "Values: The 'values' field must be an array type with a maximum length of '20'.")]
    public void Data_filter_rules_refuse_bad_values(string json, string error)
    {
        // The limits tested are 1 to 20 values. An empty array fails the minimum, and 21 strings
        // fail the maximum.
        Assert.Equal([error], Contract.Errors<WebhookDataFilter>(json));
    }
}
