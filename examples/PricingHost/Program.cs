/*
 * Console host that registers the Pricing module and exits with 1 if no IPlanService was
 * registered. Otherwise it sets the module up and prints the active plans.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using SeldeLia.DevKit.Contracts.Services;
using SeldeLia.DevKit.Infrastructure.Database;
using SeldeLia.DevKit.Orders;
using SeldeLia.DevKit.Pricing;
using SeldeLia.DevKit.Pricing.Services.Plans;

var services = new ServiceCollection();
services.AddLogging(logging => logging.AddConsole());
services.AddSingleton(new MongoDbSettings
{
    ConnectionString = args.FirstOrDefault() ?? "mongodb://127.0.0.1:27017",
    DatabaseName = "pricing"
});
services.AddSingleton<IOrderAccessorService>(new OrderAccessorService([]));
services.AddPricingModule();

// AddPricingModule can leave its services out, so this check runs before the provider is built.
if (services.All(s => s.ServiceType != typeof(IPlanService)))
{
    Console.Error.WriteLine("The Pricing module is not licensed: its services were not registered.");
    return 1;
}

using var provider = services.BuildServiceProvider();
provider.UsePricingModule(isDevelopmentEnvironment: true);

using var scope = provider.CreateScope();
var activePlans = await scope.ServiceProvider.GetRequiredService<IPlanService>().GetActivePlans();
// A failed result holds null here, so nothing prints and the exit code reports the failure.
foreach (var plan in activePlans.Value ?? [])
{
    Console.WriteLine($"{plan.Level}. {plan.DisplayName} ({plan.CategoryDisplayName}): first order {plan.FirstOrderPrice}, then {plan.EffectiveRecurringPrice} {plan.BillingCycle}");
}
return activePlans.IsSuccess ? 0 : 1;
