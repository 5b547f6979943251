// Stand-in for the SeldeLia DevKit framework: encryption, the request dispatcher and the base of application services.
using MediatR;
using SeldeLia.DevKit.Application.Commands;
using SeldeLia.DevKit.Application.Queries;
using SeldeLia.DevKit.Core.Helpers;
using SeldeLia.DevKit.Domain.Events;
using SeldeLia.DevKit.Domain.Exceptions;
using ApplicationException = SeldeLia.DevKit.Application.Exceptions.ApplicationException;

namespace SeldeLia.DevKit.Application.Services;

public interface IEncryptionService
{
    string EncryptText(string text);
    string DecryptText(string cipherText);
}

public interface IRequestDispatcher
{
    Task<Result<CommandResult>> SendCommand(BaseCommand command);
    Task<Result<T>> SendQuery<T>(BaseQuery<T> query);
    Task PublishDomainEvents(IEnumerable<IDomainEvent> domainEvents);
}

internal class RequestDispatcher(IMediator mediator) : IRequestDispatcher
{
    public Task<Result<CommandResult>> SendCommand(BaseCommand command) => Send(command);

    public Task<Result<T>> SendQuery<T>(BaseQuery<T> query) => Send(query);

    public async Task PublishDomainEvents(IEnumerable<IDomainEvent> domainEvents)
    {
        foreach (var domainEvent in domainEvents)
        {
            await mediator.Publish(domainEvent);
        }
    }

    private async Task<Result<T>> Send<T>(IRequest<T> request)
    {
        try
        {
            return Result<T>.Success(await mediator.Send(request));
        }
        catch (Exception exception) when (exception is DomainException or ApplicationException)
        {
            return Result<T>.Failure(exception.Message);
        }
    }
}

public abstract class ApplicationService(IRequestDispatcher requestDispatcher)
{
    protected readonly IRequestDispatcher _requestDispatcher = requestDispatcher;
}
