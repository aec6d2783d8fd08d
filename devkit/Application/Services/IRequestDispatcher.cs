/*
 * Sends queries and commands with each answer wrapped in a Result, and publishes domain events,
 * all tied to the DevKit's base request types.
 */
using SeldeLia.DevKit.Application.Commands;
using SeldeLia.DevKit.Application.Queries;
using SeldeLia.DevKit.Core.Helpers;
using SeldeLia.DevKit.Domain.Events;

namespace SeldeLia.DevKit.Application.Services;

public interface IRequestDispatcher
{
    Task<Result<T>> SendQuery<T>(BaseQuery<T> query);
    Task<Result<CommandResult>> SendCommand(BaseCommand command);
    Task PublishEvent(IDomainEvent domainEvent, CancellationToken cancellationToken = default);
}
