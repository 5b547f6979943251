// Stand-in for the SeldeLia DevKit framework: message placeholders and the resource texts they fill.
using System.Reflection;

namespace SeldeLia.DevKit.Core.Exceptions;

public class MessagePlaceholder
{
    private MessagePlaceholder(string value, Type resourceType)
    {
        Value = value;
        ResourceType = resourceType;
    }

    public string Value { get; }
    public Type ResourceType { get; }

    public static MessagePlaceholder CreateResource(string key, Type resourceType) => new(key, resourceType);
    public static MessagePlaceholder CreatePlainText(string text) => new(text, null);

    public string GetText() => ResourceType is null ? Value : GetResourceText(Value, ResourceType) ?? Value;

    public static string Format(string key, Type resourceType, IEnumerable<MessagePlaceholder> placeholders)
    {
        var text = GetResourceText(key, resourceType) ?? key;
        return string.Format(text, (placeholders ?? []).Select(p => (object)p.GetText()).ToArray());
    }

    private static string GetResourceText(string key, Type resourceType)
        => resourceType.GetProperty(key, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static)?.GetValue(null) as string;
}
