// Stand-in for the SeldeLia DevKit framework: a domain event, published as a MediatR notification.
using MediatR;

namespace SeldeLia.DevKit.Domain.Events;

public interface IDomainEvent : INotification
{
}
