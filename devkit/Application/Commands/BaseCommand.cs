/*
 * Base for MediatR requests that every command handler answers with a CommandResult.
 */
using MediatR;
using SeldeLia.DevKit.Core.Helpers;

namespace SeldeLia.DevKit.Application.Commands;

public abstract class BaseCommand : IRequest<CommandResult>
{
}
