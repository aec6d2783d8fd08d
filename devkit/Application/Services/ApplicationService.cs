/*
 * Base for application services that reach handlers through the request dispatcher.
 */
namespace SeldeLia.DevKit.Application.Services;

public abstract class ApplicationService(IRequestDispatcher requestDispatcher)
{
    protected readonly IRequestDispatcher _requestDispatcher = requestDispatcher;
}
