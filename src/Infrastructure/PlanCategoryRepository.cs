/*
 * Queries the plan category collection from the pricing database context. It adds a lookup by
 * system name, checks that display and system names are unique while ignoring the record being
 * saved, and looks up a category's type, throwing a pricing exception when the category is
 * missing.
 */
using System.Linq;
using System.Threading.Tasks;
using SeldeLia.DevKit.Infrastructure.Database;
using SeldeLia.DevKit.Pricing.Domain.Categories;
using SeldeLia.DevKit.Pricing.Exceptions;
using MongoDB.Driver;

namespace SeldeLia.DevKit.Pricing.Infrastructure;

internal class PlanCategoryRepository : MongoDbBaseAggregateRepository<PlanCategory>, IPlanCategoryRepository
{
    /// <summary>
    /// This is the same collection passed to the base class, kept here so the driver's filter
    /// builders can query it directly.
    /// </summary>
    private readonly IMongoCollection<PlanCategory> _planCategories;

    /// <summary>
    /// This class used to handle Plan categories db operations
    /// </summary>
    public PlanCategoryRepository(PricingDbContext dbContext) : base(dbContext.PlanCategories)
    {
        _planCategories = dbContext.PlanCategories;
    }

    public Task<PlanCategory> GetBySystemName(string name)
    {
        var filter = Builders<PlanCategory>.Filter.Eq(u => u.SystemName, name);
        // SingleOrDefaultAsync yields null when no category matches and throws when more than one
        // shares the name.
        return _planCategories.Find(filter).SingleOrDefaultAsync();
    }

    public bool DisplayNameIsUnique(string id, string name)
    {
        // Leaving out the given id lets an edited category keep its current display name and still
        // pass as unique.
        var filter = Builders<PlanCategory>.Filter.And(Builders<PlanCategory>.Filter.Eq(u => u.DisplayName, name),
            Builders<PlanCategory>.Filter.Ne(u => u.Id, id));

        return !_planCategories.Find(filter)
           .Any();
    }

    public bool SystemNameIsUnique(string id, string name)
    {
        var filter = Builders<PlanCategory>.Filter.And(Builders<PlanCategory>.Filter.Eq(u => u.SystemName, name),
            Builders<PlanCategory>.Filter.Ne(u => u.Id, id));

        return !_planCategories.Find(filter)
           .Any();
    }

    public PlanCategoryType GetCategoryType(string categoryId)
    {
        var category = GetById(categoryId);

        // GetById comes from the base repository, and a null result becomes a PlanCategoryNotFound
        // exception.
        if (category == null) throw PricingExceptions.PlanCategoryNotFound(categoryId);

        return category.CategoryType;
    }
}
