// Stand-in for the SeldeLia DevKit framework: an aggregate with its id, version and domain events.
using SeldeLia.DevKit.Domain.Events;

namespace SeldeLia.DevKit.Domain.Entities;

public abstract class AggregateRoot
{
    private readonly List<IDomainEvent> _domainEvents = [];

    protected AggregateRoot()
    {
        Id = Guid.NewGuid();
    }

    public Guid Id { get; private set; }
    public int Version { get; internal set; }

    protected void AddDomainEvent(IDomainEvent domainEvent) => _domainEvents.Add(domainEvent);

    public IReadOnlyCollection<IDomainEvent> GetDomainEvents() => _domainEvents.AsReadOnly();

    protected void TrackChange(string changeName) => CheckInvariants();

    protected abstract void CheckInvariants();
}
