/*
 * Base for MediatR queries returning T, carrying optional QueryOptions to the handler.
 */
using MediatR;
using SeldeLia.DevKit.Core.Helpers;

namespace SeldeLia.DevKit.Application.Queries;

public abstract class BaseQuery<T>(QueryOptions? options) : IRequest<T>
{
    public QueryOptions? Options { get; } = options;
}
