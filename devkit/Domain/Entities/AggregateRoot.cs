using SeldeLia.DevKit.Domain.Events;
using SeldeLia.DevKit.Domain.ValueObjects;

namespace SeldeLia.DevKit.Domain.Entities;

/// <summary>
/// The root of an aggregate: its id, its version and the domain events it raised.
/// </summary>
public abstract class AggregateRoot
{
    private List<IDomainEvent>? _domainEvents;

    protected AggregateRoot()
    {
        Id = Guid.NewGuid().ToString("N");
        CreationTime = Timestamp.Create(DateTime.UtcNow);
    }

    public string Id { get; private set; }

    public int Version { get; private set; }

    public Timestamp CreationTime { get; private set; }

    public IReadOnlyCollection<IDomainEvent> GetDomainEvents() => (_domainEvents ??= []).AsReadOnly();

    protected void AddDomainEvent(IDomainEvent domainEvent) => (_domainEvents ??= []).Add(domainEvent);

    /// <summary>
    /// Records a change: the aggregate's invariants hold and its version moves on.
    /// </summary>
    protected void TrackChange(string change)
    {
        CheckInvariants();
        Version++;
    }

    protected abstract void CheckInvariants();
}
