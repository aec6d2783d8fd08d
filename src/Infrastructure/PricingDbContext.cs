using SeldeLia.DevKit.Infrastructure.Database;
using SeldeLia.DevKit.Pricing.Domain.Categories;
using SeldeLia.DevKit.Pricing.Domain.Discounts;
using SeldeLia.DevKit.Pricing.Domain.Plans;
using MongoDB.Driver;

namespace SeldeLia.DevKit.Pricing.Infrastructure;

internal class PricingDbContext : MongoDbContext
{
    public PricingDbContext(MongoDbSettings mongoDbSettings) : base(mongoDbSettings, "CB_")
    {
    }

    /// <summary>
    /// Gets or sets the plans.
    /// </summary>
    /// <value>
    /// The plans.
    /// </value>
    public IMongoCollection<Plan> Plans { get; private set; }

    /// <summary>
    /// Gets or sets the plan categories.
    /// </summary>
    /// <value>
    /// The plan categories.
    /// </value>
    public IMongoCollection<PlanCategory> PlanCategories { get; private set; }

    /// <summary>
    /// Gets or sets the discounts.
    /// </summary>
    /// <value>
    /// The discounts.
    /// </value>
    public IMongoCollection<Discount> Discounts { get; private set; }

    /// <summary>
    /// Creates no indexes for plans, categories or discounts, so lookups by SystemName or
    /// DisplayName and the uniqueness checks get no index from this context.
    /// </summary>
    protected override void CreateIndexes()
    {
    }
}
