/*
 * Checks how deep each copy constructor of the contract types goes. Each test reads a source from
 * JSON and builds a copy through the type's copying constructor. Assert.Same and Assert.NotSame
 * then pin down which collections and nested objects are cloned and which references are shared.
 * Copied dictionaries are also looked up with keys in another case, which shows they keep
 * case-insensitive comparison. A copy constructor that clones more or less than shown here fails
 * these tests.
 */
using Dalnonix.Cms.Contracts.V1.Content;
using Dalnonix.Cms.Contracts.V1.Webhooks;

namespace Dalnonix.Cms.Contracts.Tests;

public class CopyTests
{
    [Fact]
    public void Webhook_subscription_copy_has_its_own_lists_and_shares_the_filters()
    {
        var source = Contract.Read<WebhookSubscription>("""
            {"key":"hook","displayName":"H","endpoint":"https://example.com","eventTypes":["a"],"dataFilters":[{"field":"f","operator":"StringIn","values":["v"]}]}
            """);

        // The copying constructor takes the source instance and builds a new subscription from it.
        var copy = new WebhookSubscription(source);

        Assert.Equal(["a"], copy.EventTypes);
        // The event-type list is a new list with the same contents, so adding to the copy's list
        // leaves the source untouched.
        Assert.NotSame(source.EventTypes, copy.EventTypes);
        Assert.NotSame(source.DataFilters, copy.DataFilters);
        // The filter list is new, but the filter objects in it are the same instances, so editing
        // a filter through the copy also changes the source.
        Assert.Same(source.DataFilters[0], copy.DataFilters[0]);
        // The endpoint is not cloned; both objects hold the same reference.
        Assert.Same(source.Endpoint, copy.Endpoint);
    }

    [Fact]
    public void Access_rights_and_approval_copies_have_new_lists_of_shared_items()
    {
        var rights = Contract.Read<AccessRights>("""{"key":"k","isInherited":true,"entries":[{"type":"user","name":"ann","access":["read"]}]}""");
        var definition = Contract.Read<ApprovalDefinition>("""{"key":"k","isInherited":true,"requireComment":["approve"],"steps":[{"name":"s","reviewers":[]}]}""");

        var rightsCopy = new AccessRights(rights);
        var definitionCopy = new ApprovalDefinition(definition);

        // Entries is a new collection, but its single entry is the same object as in the source.
        Assert.NotSame(rights.Entries, rightsCopy.Entries);
        Assert.Same(rights.Entries.Single(), rightsCopy.Entries.Single());
        Assert.NotSame(definition.RequireComment, definitionCopy.RequireComment);
        // RequireComment gets a new list with equal contents.
        Assert.Equal(definition.RequireComment!, definitionCopy.RequireComment!);
        Assert.NotSame(definition.Steps, definitionCopy.Steps);
        Assert.Same(definition.Steps[0], definitionCopy.Steps[0]);
        // IsInherited is carried over to both copies.
        Assert.True(rightsCopy.IsInherited);
        Assert.True(definitionCopy.IsInherited);
        // A null RequireComment stays null in the copy rather than becoming an empty list.
        Assert.Null(new ApprovalDefinition(Contract.Read<ApprovalDefinition>("""{"key":"k","requireComment":null}""")).RequireComment);
    }

    [Fact]
    public void Application_copy_clones_hosts_and_preview_formats()
    {
        var source = Contract.Read<Application>("""
            {"key":"site","type":"website","entryPoint":"cms://content/aa3804b8987445a98a890841c844d150","assetsRoot":"cms://content/bb3804b8987445a98a890841c844d150","hosts":[{"authority":"a.com","type":"primary"}],"previewUrlFormats":{"en":"x"}}
            """);

        var copy = new Application(source);
        // The copy is changed here so the asserts can show the source is unaffected. Hosts must be
        // cloned item by item, not just put into a new list.
        copy.Hosts[0].Authority = "b.com";
        // Writing "EN" replaces the existing "en" entry because the copied dictionary still
        // ignores case. The single entry that remains then holds "y".
        copy.PreviewUrlFormats["EN"] = "y";

        Assert.Equal("a.com", source.Hosts[0].Authority);
        Assert.Equal(ApplicationHostType.Primary, copy.Hosts[0].Type);
        Assert.Equal("x", source.PreviewUrlFormats["en"]);
        Assert.Equal("y", Assert.Single(copy.PreviewUrlFormats).Value);
        // EntryPoint and AssetsRoot are shared references, not clones.
        Assert.Same(source.EntryPoint, copy.EntryPoint);
        Assert.Same(source.AssetsRoot, copy.AssetsRoot);
    }

    [Fact]
    public void Content_type_copy_clones_properties_items_and_lists()
    {
        // The "tags" property nests editor settings, enum values and an items definition with its
        // own allowed types and editor settings, so every level can be checked.
        var source = Contract.Read<ContentType>("""
            {"key":"page","baseType":"_page","mayContainTypes":["article"],
             "properties":{"tags":{"type":"array","editorSettings":{"Width":2},"enum":[{"value":"a","displayName":"A"}],"items":{"type":"string","allowedTypes":["tag"],"editorSettings":{"Size":1}}}}}
            """);

        var copy = new ContentType(source);
        // "TAGS" finds "tags", so the copied properties dictionary still ignores case.
        var property = copy.Properties["TAGS"];

        Assert.NotSame(source.MayContainTypes, copy.MayContainTypes);
        Assert.NotSame(source.Properties["tags"], property);
        // Each nested level, from the enum list down to the item's allowed types and editor
        // settings, is a new instance.
        Assert.NotSame(source.Properties["tags"].Enum, property.Enum);
        Assert.NotSame(source.Properties["tags"].Items, property.Items);
        Assert.NotSame(source.Properties["tags"].Items.AllowedTypes, property.Items.AllowedTypes);
        Assert.NotSame(source.Properties["tags"].Items.EditorSettings, property.Items.EditorSettings);
        // The cloned editor-settings dictionaries keep case-insensitive lookup: "size" finds
        // "Size" and "width" finds "Width".
        Assert.True(property.Items.EditorSettings!.ContainsKey("size"));
        Assert.True(property.EditorSettings.ContainsKey("width"));
    }

    [Fact]
    public void Content_copies_clone_the_composition_tree_and_share_what_their_comments_share()
    {
        // The version holds media, a binding, a property value and a composition tree with display
        // settings and a nested component, so each part can be checked as cloned or shared.
        var version = Contract.Read<ContentVersion>("""
            {"displayName":"A","media":{"key":"k"},"binding":{"source":"cms://content/aa3804b8987445a98a890841c844d150"},"properties":{"title":{"value":"x"}},
             "composition":{"nodeType":"experience","displaySettings":{"displayTemplate":"t","settings":{"w":"full"}},
              "nodes":[{"nodeType":"section","component":{"contentType":"hero","segments":["s"]}}]}}
            """);
        var node = Contract.Read<ContentNode>("""{"key":"k","locales":["en"]}""");
        // The blueprint's content reuses the version's composition object, which the BlueprintData
        // asserts below rely on.
        var blueprint = new Blueprint { Content = new BlueprintData { Composition = version.Composition } };

        var versionCopy = new ContentVersion(version);
        var nodeCopy = new ContentNode(node);
        var blueprintCopy = new Blueprint(blueprint);

        // Media is cloned, while the binding is shared.
        Assert.NotSame(version.Media, versionCopy.Media);
        Assert.Same(version.Binding, versionCopy.Binding);
        // The property entry is a new object, found again with "TITLE", but its Value is the same
        // reference as in the source.
        Assert.NotSame(version.Properties["title"], versionCopy.Properties["TITLE"]);
        Assert.Same(version.Properties["title"].Value, versionCopy.Properties["title"].Value);
        // The composition tree is cloned all the way down, including display-settings values, node
        // components and each component's segment list.
        Assert.NotSame(version.Composition, versionCopy.Composition);
        Assert.NotSame(version.Composition.DisplaySettings!.Settings, versionCopy.Composition.DisplaySettings!.Settings);
        Assert.NotSame(version.Composition.Nodes![0].Component, versionCopy.Composition.Nodes![0].Component);
        Assert.NotSame(version.Composition.Nodes[0].Component!.Segments, versionCopy.Composition.Nodes[0].Component!.Segments);
        Assert.Equal("hero", versionCopy.Composition.Nodes[0].Component!.ContentType);
        // A ContentNode copy shares its Locales list with the source.
        Assert.Same(node.Locales, nodeCopy.Locales);
        // A Blueprint copy shares its Content object with the source.
        Assert.Same(blueprint.Content, blueprintCopy.Content);
        // Copying from a BlueprintData keeps Composition. The same object passed as a ContentData
        // selects the other overload, which leaves Composition null.
        Assert.Same(blueprint.Content.Composition, new BlueprintData(blueprint.Content).Composition);
        Assert.Null(new BlueprintData((ContentData)blueprint.Content).Composition);
    }

    [Fact]
    public void Binding_source_and_manifest_copies_follow_their_comments()
    {
        var binding = Contract.Read<ContentTypeBinding>("""{"key":"b","from":"graph:P","to":"page","propertyMappings":{"title":{"from":"name"}}}""");
        var source = Contract.Read<ContentSource>("""{"key":"s","propertyMappings":{"key":"id"}}""");
        var manifest = Contract.Read<Manifest>("""{"locales":[{"key":"en","accessRights":[{"type":"role","name":"editors"}]}],"propertyGroups":null}""");

        var bindingCopy = new ContentTypeBinding(binding);
        var sourceCopy = new ContentSource(source);
        var manifestCopy = new Manifest(manifest);

        // The binding copy gets a new mapping dictionary that ignores case, but the mapping values
        // in it are shared.
        Assert.NotSame(binding.PropertyMappings, bindingCopy.PropertyMappings);
        Assert.Same(binding.PropertyMappings["title"], bindingCopy.PropertyMappings["TITLE"]);
        // A ContentSource copy shares its PropertyMappings object outright.
        Assert.Same(source.PropertyMappings, sourceCopy.PropertyMappings);
        // Each locale in the manifest is cloned along with its access-rights list, while the
        // entries inside that list are shared.
        Assert.NotSame(manifest.Locales!.Single(), manifestCopy.Locales!.Single());
        Assert.Equal("en", manifestCopy.Locales!.Single().Key);
        Assert.NotSame(manifest.Locales!.Single().AccessRights, manifestCopy.Locales!.Single().AccessRights);
        Assert.Same(manifest.Locales!.Single().AccessRights![0], manifestCopy.Locales!.Single().AccessRights![0]);
        // A null PropertyGroups stays null in the manifest copy.
        Assert.Null(manifestCopy.PropertyGroups);
    }
}
