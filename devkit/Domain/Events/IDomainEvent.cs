/*
 * Domain events are MediatR notifications, so MediatR can publish them.
 */
using MediatR;

namespace SeldeLia.DevKit.Domain.Events;

public interface IDomainEvent : INotification
{
}
