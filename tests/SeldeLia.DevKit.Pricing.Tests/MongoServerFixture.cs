using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using Microsoft.Extensions.DependencyInjection;
using SeldeLia.DevKit.Application.Extensions;
using SeldeLia.DevKit.Contracts.Services;
using SeldeLia.DevKit.Infrastructure.Database;
using SeldeLia.DevKit.Infrastructure.Mapping;
using SeldeLia.DevKit.Orders;
using SeldeLia.DevKit.Pricing;
using SeldeLia.DevKit.Pricing.Infrastructure;
using FluentValidation;

namespace SeldeLia.DevKit.Pricing.Tests;

/// <summary>
/// Starts the MongoDB stand-in (stubs/mongod) on a free port of this machine for the tests, and ends it after them.
/// </summary>
public sealed class MongoServerFixture : IDisposable
{
    private readonly Process _server;

    public MongoServerFixture()
    {
        // Port 0 lets the OS pick a free port. The listener is stopped so the node server can bind
        // to it.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        Port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();

        // Walks up from the build output folder, so the tests find the script whatever bin path
        // they run from.
        var directory = new DirectoryInfo(AppContext.BaseDirectory);
        while (!File.Exists(Path.Combine(directory.FullName, "stubs", "mongod", "server.js")))
            directory = directory.Parent ?? throw new InvalidOperationException("stubs/mongod/server.js not found");

        // Standard output is redirected so the server's output does not go to the test console.
        _server = Process.Start(new ProcessStartInfo("node", [Path.Combine(directory.FullName, "stubs", "mongod", "server.js"), Port.ToString()])
        {
            RedirectStandardOutput = true
        })!;

        // Polls until the server accepts a connection: up to 100 retries 100 ms apart, about 10
        // seconds. After that the filter no longer matches and the SocketException fails the
        // fixture.
        for (var attempt = 0; ; attempt++)
        {
            try
            {
                // The probe connection is closed at once; it only shows the port is listening.
                using var client = new TcpClient(IPAddress.Loopback.ToString(), Port);
                break;
            }
            catch (SocketException) when (attempt < 100)
            {
                Thread.Sleep(100);
            }
        }
    }

    public int Port { get; }

    /// <summary>
    /// The services as the program joins them behind the licence check, on a database of their own,
    /// with the Orders module's paid orders handed in as the host does.
    /// </summary>
    public IServiceProvider CreateProvider() =>
        CreateProvider(new MongoDbSettings { ConnectionString = $"mongodb://127.0.0.1:{Port}", DatabaseName = "pricing_" + Guid.NewGuid().ToString("N") });

    /// <summary>
    /// Services on the same database as another provider's, with the paid orders the Orders module knows.
    /// </summary>
    public IServiceProvider CreateProvider(IServiceProvider sameDatabaseAs, params (string PlanId, string? DiscountId)[] paidOrders) =>
        CreateProvider(sameDatabaseAs.GetRequiredService<MongoDbSettings>(), paidOrders);

    private static IServiceProvider CreateProvider(MongoDbSettings settings, params (string PlanId, string? DiscountId)[] paidOrders)
    {
        var services = new ServiceCollection();
        services.AddLogging();
        // The same settings instance is what lets a second provider reach the same database.
        services.AddSingleton(settings);
        // Paid orders are handed in as plain pairs instead of coming from the Orders module.
        services.AddSingleton<IOrderAccessorService>(new OrderAccessorService(paidOrders));

        services.RegisterHandlers(typeof(Startup));
        services.AddScoped<PricingDbContext>();
        services.AddDomainServices();
        services.AddApplicationServices();
        services.AddMappingProfileFromAssemblyContaining<MappingProfile>();
        services.RegisterBaseModule(typeof(Startup).Assembly);
        services.AddValidatorsFromAssembly(typeof(Startup).Assembly, ServiceLifetime.Scoped);

        // Scoped services such as PricingDbContext and the validators resolve once from this scope
        // and are shared for the provider's lifetime.
        return services.BuildServiceProvider().CreateScope().ServiceProvider;
    }

    public void Dispose()
    {
        // Ends the node process once all tests in the collection have finished.
        _server.Kill();
        _server.Dispose();
    }
}

/// <summary>
/// xUnit shares one fixture across this collection's classes and does not run them in parallel with
/// each other.
/// </summary>
[CollectionDefinition(Name)]
public class MongoServerCollection : ICollectionFixture<MongoServerFixture>
{
    public const string Name = "MongoDB stand-in";
}
