/*
 * Wires the pricing module into dependency injection and optionally seeds data at startup.
 * AddPricingModule first checks the module licence. Only if that check passes does it register
 * handlers, the scoped database context, repositories, accessor services, application services,
 * mapping profiles, the base module and validators from this assembly. UsePricingModule runs
 * against the built service provider and seeds pricing data only in development.
 */
using SeldeLia.DevKit.Application.Extensions;
using SeldeLia.DevKit.Contracts.Services;
using SeldeLia.DevKit.Infrastructure.Services.LicenseValidator;
using SeldeLia.DevKit.Pricing.Infrastructure;
using FluentValidation;
using Microsoft.Extensions.DependencyInjection;
using SeldeLia.DevKit.Infrastructure.Mapping;

namespace SeldeLia.DevKit.Pricing;

public static class Startup
{
    public static void AddPricingModule(this IServiceCollection services)
    {
        // When validation returns false, the method exits before any registration, so none of the
        // module's services can be resolved later.
        if (!LicenseValidatorService.ValidateLicense(services,0,"Pricing"))
        {
            return;
        }
        
        services.RegisterHandlers(typeof(Startup));
        services.AddMongoDbContext();
        services.AddDomainServices();
        services.AddApplicationServices();
        services.AddMappingProfileFromAssemblyContaining<Pricing.Infrastructure.MappingProfile>();
        services.RegisterBaseModule(typeof(Startup).Assembly);
        services.AddValidatorsFromAssembly(typeof(Startup).Assembly, ServiceLifetime.Scoped);
    }
    
    public static void UsePricingModule(this IServiceProvider serviceProvider, bool isDevelopmentEnvironment)
    {
        // Seeding happens only when the caller passes true; otherwise the method does nothing.
        if (isDevelopmentEnvironment)
        {
            Infrastructure.PricingDbSeeder.SeedPricingData(serviceProvider);
        }
    }

    private static void AddMongoDbContext(this IServiceCollection services)
    {
        services.AddScoped<PricingDbContext>();
    }
    
    /// <summary>
    /// Repositories bind domain interfaces to concrete types, and the accessor services expose
    /// plans, discounts and categories through interfaces from the Contracts namespace, all
    /// registered one instance per scope.
    /// </summary>
    public static void AddDomainServices(this IServiceCollection services)
    {
        //repo
        services.AddScoped<Domain.Plans.IPlanRepository,PlanRepository>();
        services.AddScoped<Domain.Categories.IPlanCategoryRepository,PlanCategoryRepository>();
        services.AddScoped<Domain.Discounts.IDiscountRepository,DiscountRepository>();
        
        //cross service
        services.AddScoped<IPlanAccessorService,PlanAccessorService>();
        services.AddScoped<IDiscountAccessorService,DiscountAccessorService>();
        services.AddScoped<IPlanCategoryAccessorService,PlanCategoryAccessorService>();
    }

    public static void AddApplicationServices(this IServiceCollection services)
    {
        //service
        services.AddScoped<Services.Plans.IPlanService,Pricing.Services.Plans.PlanService>();
        services.AddScoped<Services.Discounts.IDiscountService,Pricing.Services.Discounts.DiscountService>();
        services.AddScoped<Services.Categories.IPlanCategoryService, Services.Categories.PlanCategoryService>();
    }
}
