using Microsoft.Extensions.DependencyInjection;
using SeldeLia.DevKit.Contracts.Dtos;
using SeldeLia.DevKit.Domain.ValueObjects;

namespace SeldeLia.DevKit.Infrastructure.Mapping;

/// <summary>
/// The Timestamp-to-TimestampDto map is added here, so each caller gets it without declaring it in
/// its own profiles.
/// </summary>
public static class MappingExtensions
{
    /// <summary>
    /// Registers AutoMapper with the profiles and mapping actions of T's assembly and the DevKit's own maps.
    /// </summary>
    public static IServiceCollection AddMappingProfileFromAssemblyContaining<T>(this IServiceCollection services) =>
        services.AddAutoMapper(configuration => configuration.CreateMap<Timestamp, TimestampDto>(), typeof(T).Assembly);
}
