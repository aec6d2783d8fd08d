/*
 * Queries and commands take one path: the request object's DataAnnotations are validated, then it
 * goes to MediatR. Broken rules and domain or application exceptions come back as a failed Result
 * instead of being thrown.
 */
using System.ComponentModel.DataAnnotations;
using MediatR;
using SeldeLia.DevKit.Application.Commands;
using SeldeLia.DevKit.Application.Queries;
using SeldeLia.DevKit.Core.Helpers;
using SeldeLia.DevKit.Domain.Events;
using SeldeLia.DevKit.Domain.Exceptions;
using ApplicationException = SeldeLia.DevKit.Application.Exceptions.ApplicationException;

namespace SeldeLia.DevKit.Application.Services;

/// <summary>
/// Checks a request's DataAnnotations, sends it through MediatR and turns the broken rules into a failed result.
/// </summary>
internal class RequestDispatcher(IMediator mediator) : IRequestDispatcher
{
    public Task<Result<T>> SendQuery<T>(BaseQuery<T> query) => Send<T>(query);

    public Task<Result<CommandResult>> SendCommand(BaseCommand command) => Send<CommandResult>(command);

    public Task PublishEvent(IDomainEvent domainEvent, CancellationToken cancellationToken = default) =>
        mediator.Publish(domainEvent, cancellationToken);

    private async Task<Result<T>> Send<T>(IRequest<T> request)
    {
        var validationResults = new List<ValidationResult>();
        // With validateAllProperties set, every annotated property of the command or query is
        // checked, not only Required ones.
        if (!Validator.TryValidateObject(request, new ValidationContext(request), validationResults, validateAllProperties: true))
        {
            // A rule with no message adds an empty entry; the errors "A" and "B" give the message
            // "A B".
            var errors = validationResults.Select(r => r.ErrorMessage ?? string.Empty).ToList();
            return Result.Failure<T>(errors, string.Join(" ", errors));
        }

        try
        {
            return Result.Success(await mediator.Send(request));
        }
        catch (Exception exception) when (exception is DomainException or ApplicationException)
        {
            return Result.Failure<T>([exception.Message], exception.Message);
        }
    }
}
