// Stand-in for the SeldeLia DevKit framework: queries and their handlers.
using AutoMapper;
using MediatR;
using Microsoft.Extensions.Logging;
using SeldeLia.DevKit.Core.Helpers;

namespace SeldeLia.DevKit.Application.Queries;

public abstract class BaseQuery<T>(QueryOptions options) : IRequest<T>
{
    public QueryOptions Options { get; } = options;
}

public abstract class BaseQueryHandler(IMapper mapper, ILogger logger)
{
    protected readonly IMapper _mapper = mapper;
    protected readonly ILogger _logger = logger;
}
