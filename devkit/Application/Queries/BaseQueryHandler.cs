/*
 * Gives query handlers a shared AutoMapper mapper and logger, taken through the constructor.
 */
using AutoMapper;
using Microsoft.Extensions.Logging;

namespace SeldeLia.DevKit.Application.Queries;

public abstract class BaseQueryHandler(IMapper mapper, ILogger logger)
{
    protected readonly IMapper _mapper = mapper;
    protected readonly ILogger _logger = logger;
}
