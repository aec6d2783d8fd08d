/*
 * Gives command handlers a shared dispatcher and logger, and lets them publish an aggregate's
 * domain events through that dispatcher.
 */
using Microsoft.Extensions.Logging;
using SeldeLia.DevKit.Application.Services;
using SeldeLia.DevKit.Domain.Events;

namespace SeldeLia.DevKit.Application.Commands;

public abstract class BaseCommandHandler(IRequestDispatcher requestDispatcher, ILogger logger)
{
    protected readonly IRequestDispatcher _requestDispatcher = requestDispatcher;
    protected readonly ILogger _logger = logger;

    protected async Task PublishDomainEventsAsync(IEnumerable<IDomainEvent> domainEvents, CancellationToken cancellationToken = default)
    {
        foreach (var domainEvent in domainEvents)
        {
            // Each event is awaited before the next one, so events go out in the given order and a
            // throwing handler stops the rest.
            await _requestDispatcher.PublishEvent(domainEvent, cancellationToken);
        }
    }
}
