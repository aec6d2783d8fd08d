/*
 * Reads and counts plans in the pricing plan collection. Search and count share one filter
 * builder, so a page of results and its total apply the same conditions. Discount, display name,
 * description and features are reached through the embedded Localizations array by string field
 * path. Active plans are sorted by level and search results by creation time, and the uniqueness
 * checks leave out the plan being saved so it does not collide with itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using SeldeLia.DevKit.Contracts.Domain;
using SeldeLia.DevKit.Core.Extensions;
using SeldeLia.DevKit.Core.Helpers;
using SeldeLia.DevKit.Infrastructure.Database;
using SeldeLia.DevKit.Pricing.Domain.Plans;
using SeldeLia.DevKit.Pricing.Exceptions;
using MongoDB.Bson;
using MongoDB.Driver;

namespace SeldeLia.DevKit.Pricing.Infrastructure;

internal class PlanRepository : MongoDbBaseAggregateRepository<Plan>, IPlanRepository
{
    /// <summary>
    /// This is the same collection given to the base class, used here for queries built with the
    /// driver's builders.
    /// </summary>
    private readonly IMongoCollection<Plan> _plans;

    /// <summary>
    /// This class used to handle Plan db operations
    /// </summary>
    public PlanRepository(PricingDbContext dbContext) : base(dbContext.Plans)
    {
        _plans = dbContext.Plans;
    }

    public Task<Plan> GetBySystemName(string name)
    {
        var filter = Builders<Plan>.Filter.Eq(u => u.SystemName, name);
        // Yields null when nothing matches and throws when more than one plan has the name.
        return _plans.Find(filter).SingleOrDefaultAsync();
    }

    public async Task<IEnumerable<Plan>> GetActivePlans(string categoryId)
    {
        var filter = Builders<Plan>.Filter.Eq(u => u.Status, PlanStatus.Active);
        // A null, empty or whitespace category id drops the category condition, so active plans
        // from every category are returned in ascending Level order.
        if (!categoryId.IsNullOrEmptyOrWhiteSpace())
            filter = Builders<Plan>.Filter.And(filter, Builders<Plan>.Filter.Eq(u => u.CategoryId, categoryId));

        var sortFilter = Builders<Plan>.Sort.Ascending(u => u.Level);

        return await _plans.Find(filter)
           .Sort(sortFilter)
           .ToListAsync();
    }

    public bool LevelIsUnique(string planId, string categoryId, int level)
    {
        // Levels only need to be unique within a category: two categories may each have a level 1.
        // Leaving out planId lets a plan be saved again with its own level.
        var filter = Builders<Plan>.Filter.And(Builders<Plan>.Filter.Eq(u => u.CategoryId, categoryId),
            Builders<Plan>.Filter.Eq(u => u.Level, level),
            Builders<Plan>.Filter.Ne(u => u.Id, planId));

        return !_plans.Find(filter).Any();
    }

    public bool SystemNameIsUnique(string id, string name)
    {
        var filter = Builders<Plan>.Filter.And(Builders<Plan>.Filter.Eq(u => u.SystemName, name),
            Builders<Plan>.Filter.Ne(u => u.Id, id));

        return !_plans.Find(filter).Any();
    }

    public async Task<long> CountAsync(string term, string discountId, string categoryId, BillingCycle? billingCycle,
        PlanStatus? status, DateTime? fromDateTime, DateTime? toDateTime)
    {
        var filter = GetFilter(term, discountId, categoryId, billingCycle, status, fromDateTime, toDateTime);

        return await _plans.CountDocumentsAsync(filter);
    }

    public async Task<long> CountByDiscountId(string discountId)
    {
        // Matches a plan when any of its localizations uses the discount, and each such plan is
        // counted once.
        var filter = Builders<Plan>.Filter.Eq("Localizations.DiscountId", discountId);

        return await _plans.CountDocumentsAsync(filter);
    }

    public async Task<IEnumerable<Plan>> SearchAsync(string term, string discountId, string categoryId,
        BillingCycle? billingCycle, PlanStatus? status, int pageNumber, int recordsPerPage, SortOrder sortOrder,
        DateTime? fromDateTime, DateTime? toDateTime)
    {
        var filter = GetFilter(term, discountId, categoryId, billingCycle, status, fromDateTime, toDateTime);
        // Sorts on the DateTime member of CreationTime, which is the same field the date-range
        // conditions compare.
        var sortFilter = sortOrder == SortOrder.Descending
            ? Builders<Plan>.Sort.Descending(u => u.CreationTime.DateTime)
            : Builders<Plan>.Sort.Ascending(u => u.CreationTime.DateTime);

        return await _plans.Find(filter)
           .Sort(sortFilter)
           .Skip(recordsPerPage * (pageNumber - 1))
           .Limit(recordsPerPage)
           .ToListAsync();
    }

    private FilterDefinition<Plan> GetFilter(string term, string discountId, string categoryId,
        BillingCycle? billingCycle, PlanStatus? status, DateTime? fromDateTime, DateTime? toDateTime)
    {
        var filterBuilder = Builders<Plan>.Filter;
        var filters = new List<FilterDefinition<Plan>>();

        if (billingCycle.HasValue) filters.Add(filterBuilder.Eq(u => u.BillingCycle, billingCycle.Value));

        if (status.HasValue) filters.Add(filterBuilder.Eq(u => u.Status, status.Value));

        if (!discountId.IsNullOrEmptyOrWhiteSpace()) filters.Add(filterBuilder.Eq("Localizations.DiscountId", discountId));

        if (!categoryId.IsNullOrEmptyOrWhiteSpace()) filters.Add(filterBuilder.Eq(u => u.CategoryId, categoryId));

        // Both bounds are inclusive and are converted to universal time before the comparison.
        if (fromDateTime != null) filters.Add(filterBuilder.Gte(t => t.CreationTime.DateTime, fromDateTime.Value.ToUniversalTime()));

        if (toDateTime != null) filters.Add(filterBuilder.Lte(t => t.CreationTime.DateTime, toDateTime.Value.ToUniversalTime()));

        if (!term.IsNullOrEmptyOrWhiteSpace())
        {
            // Escaping makes the term a literal substring, so "a.b" matches "a.b" but not "axb".
            // The "i" option makes the match case-insensitive.
            var pattern = Regex.Escape(term);
            // A plan satisfies the term when any one of these fields contains it, while this group
            // and the other conditions are combined with And.
            filters.Add(filterBuilder.Or(
                filterBuilder.Regex(u => u.SystemName, new BsonRegularExpression(pattern, "i")),
                filterBuilder.Regex(u => u.CategoryId, new BsonRegularExpression(pattern, "i")),
                filterBuilder.Regex("Localizations.DisplayName", new BsonRegularExpression(pattern, "i")),
                filterBuilder.Regex("Localizations.Description", new BsonRegularExpression(pattern, "i")),
                filterBuilder.Regex("Localizations.Features", new BsonRegularExpression(pattern, "i")),
                filterBuilder.Regex("Localizations.DiscountId", new BsonRegularExpression(pattern, "i"))));
        }

        // When no conditions were added, the empty filter is returned, so the query matches every
        // plan.
        if (!filters.Any())
            return filterBuilder.Empty;

        return filterBuilder.And(filters);
    }
}
