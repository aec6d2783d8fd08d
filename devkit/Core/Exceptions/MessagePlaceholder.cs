using System.Reflection;
using System.Resources;

namespace SeldeLia.DevKit.Core.Exceptions;

/// <summary>
/// A value put in the place of a {n} of a localized message: a resource text or plain text.
/// </summary>
public sealed class MessagePlaceholder
{
    private MessagePlaceholder(string value, Type? resourceType)
    {
        Value = value;
        ResourceType = resourceType;
    }

    public string Value { get; }

    public Type? ResourceType { get; }

    public static MessagePlaceholder CreateResource(string value, Type resourceType) => new(value, resourceType);

    public static MessagePlaceholder CreatePlainText(string value) => new(value, null);

    /// <summary>
    /// Looks the message key up in the resource type and fills in its placeholders.
    /// </summary>
    internal static string Localize(string messageKey, Type resourceType, IEnumerable<MessagePlaceholder>? placeholders)
    {
        var message = GetString(resourceType, messageKey);
        var values = placeholders?.Select(p => p.ResourceType is null ? p.Value : GetString(p.ResourceType, p.Value)).ToArray();

        return values is { Length: > 0 } ? string.Format(message, values) : message;
    }

    private static string GetString(Type resourceType, string key)
    {
        var resourceManager = resourceType
           .GetProperty("ResourceManager", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static)?
           .GetValue(null) as ResourceManager;

        return resourceManager?.GetString(key) ?? key;
    }
}
