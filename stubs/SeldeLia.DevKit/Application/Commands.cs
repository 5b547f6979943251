// Stand-in for the SeldeLia DevKit framework: commands and their handlers.
using MediatR;
using Microsoft.Extensions.Logging;
using SeldeLia.DevKit.Application.Services;
using SeldeLia.DevKit.Core.Helpers;
using SeldeLia.DevKit.Domain.Events;

namespace SeldeLia.DevKit.Application.Commands;

public abstract class BaseCommand : IRequest<CommandResult>
{
}

public abstract class BaseCommandHandler(IRequestDispatcher requestDispatcher, ILogger logger)
{
    protected readonly IRequestDispatcher _requestDispatcher = requestDispatcher;
    protected readonly ILogger _logger = logger;

    protected Task PublishDomainEventsAsync(IEnumerable<IDomainEvent> domainEvents)
        => _requestDispatcher.PublishDomainEvents(domainEvents);
}
