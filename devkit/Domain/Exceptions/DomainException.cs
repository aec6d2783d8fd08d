using SeldeLia.DevKit.Core.Exceptions;

namespace SeldeLia.DevKit.Domain.Exceptions;

/// <summary>
/// A broken domain rule; its message is the localized text of the key.
/// </summary>
public class DomainException(string messageKey, Type resourceType, IEnumerable<MessagePlaceholder>? placeholders = null)
    : Exception(MessagePlaceholder.Localize(messageKey, resourceType, placeholders));
