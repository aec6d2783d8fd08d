using SeldeLia.DevKit.Core.Exceptions;

namespace SeldeLia.DevKit.Application.Exceptions;

/// <summary>
/// A request the application cannot carry out; its message is the localized text of the key.
/// </summary>
public class ApplicationException(string messageKey, Type resourceType, IEnumerable<MessagePlaceholder>? messagePlaceholders = null)
    : Exception(MessagePlaceholder.Localize(messageKey, resourceType, messagePlaceholders));
