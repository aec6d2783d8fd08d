using System.Reflection;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using SeldeLia.DevKit.Application.Services;
using SeldeLia.DevKit.Domain.Services;
using SeldeLia.DevKit.Infrastructure;

namespace SeldeLia.DevKit.Application.Extensions;

public static class ServiceCollectionExtensions
{
    /// <summary>
    /// Registers the MediatR handlers of the module that holds the type.
    /// </summary>
    public static IServiceCollection RegisterHandlers(this IServiceCollection services, Type moduleType) =>
        services.AddMediatR(configuration => configuration.RegisterServicesFromAssembly(moduleType.Assembly));

    /// <summary>
    /// Registers, once for all modules, the DevKit services every module relies on.
    /// </summary>
    public static IServiceCollection RegisterBaseModule(this IServiceCollection services, Assembly moduleAssembly)
    {
        services.TryAddScoped<IRequestDispatcher, RequestDispatcher>();
        services.TryAddSingleton<ICulture, Culture>();
        return services;
    }
}
