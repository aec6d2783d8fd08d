/*
 * Stores and queries discount documents in the MongoDB collection that the pricing database
 * context exposes. The same collection goes to the base repository and into a field here. Counting
 * and paged search build their query with one shared filter method from an optional type, a
 * creation-time range and a name term, so a count always matches the set being paged. The name
 * check and the id-to-name lookup query the collection directly.
 */
using SeldeLia.DevKit.Core.Helpers;
using SeldeLia.DevKit.Pricing.Domain.Discounts;
using SeldeLia.DevKit.Core.Extensions;
using SeldeLia.DevKit.Infrastructure.Database;
using MongoDB.Bson;
using MongoDB.Driver;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace SeldeLia.DevKit.Pricing.Infrastructure
{
    internal class DiscountRepository : MongoDbBaseAggregateRepository<Discount>, IDiscountRepository
    {
        private readonly IMongoCollection<Discount> _discounts;

        public DiscountRepository(PricingDbContext dbContext) : base(dbContext.Discounts)
        {
            _discounts = dbContext.Discounts;
        }

        public async Task<IDictionary<string, string>> GetAllDiscountNames()
        {
            // Only Id and Name are fetched; ToDictionary throws if two records share an Id.
            var records = await _discounts.Find(Builders<Discount>.Filter.Empty).Project(d => new { d.Id, d.Name }).ToListAsync();

            var discountDictionary = records.ToDictionary(d => d.Id, d => d.Name);

            return discountDictionary;
        }

        public bool NameIsUnique(string id, string name)
        {
            // True when no discount with a different id has exactly this name (case-sensitive).
            // Passing a discount's own id lets it keep its current name on edit.
            var filter = Builders<Discount>.Filter.And(
                Builders<Discount>.Filter.Eq(u => u.Name, name),
                Builders<Discount>.Filter.Ne(u => u.Id, id));

            return !_discounts.Find(filter).Any();
        }

        public async Task<long> CountAsync(string term, DiscountType? type, DateTime? fromDateTime, DateTime? toDateTime)
        {
            var filter = GetFilter(term, type, fromDateTime, toDateTime);

            return await _discounts.CountDocumentsAsync(filter);
        }

        public async Task<IEnumerable<Discount>> SearchAsync(string term, DiscountType? type, int pageNumber, int recordsPerPage, SortOrder sortOrder, DateTime? fromDateTime, DateTime? toDateTime)
        {
            var filter = GetFilter(term, type, fromDateTime, toDateTime);

            // Pages are ordered by creation time, in the direction given.
            var sortBuilder = sortOrder == SortOrder.Descending
                              ? Builders<Discount>.Sort.Descending(u => u.CreationTime.DateTime)
                              : Builders<Discount>.Sort.Ascending(u => u.CreationTime.DateTime);

            // pageNumber is 1-based: page 3 with 20 per page skips 40 records and takes the next
            // 20.
            return await _discounts.Find(filter).Sort(sortBuilder).Skip(recordsPerPage * (pageNumber - 1)).Limit(recordsPerPage).ToListAsync();
        }

        private FilterDefinition<Discount> GetFilter(string term, DiscountType? type, DateTime? fromDateTime, DateTime? toDateTime)
        {
            var filterBuilder = Builders<Discount>.Filter;
            var filters = new List<FilterDefinition<Discount>>();

            if (type.HasValue)
            {
                filters.Add(filterBuilder.Eq(u => u.Type, type.Value));
            }

            if (fromDateTime.HasValue)
            {
                // Both bounds are inclusive and converted to UTC before comparison.
                filters.Add(filterBuilder.Gte(t => t.CreationTime.DateTime, fromDateTime.Value.ToUniversalTime()));
            }

            if (toDateTime.HasValue)
            {
                filters.Add(filterBuilder.Lte(t => t.CreationTime.DateTime, toDateTime.Value.ToUniversalTime()));
            }

            if (!term.IsNullOrEmptyOrWhiteSpace())
            {
                // Regex.Escape makes the term a literal substring, and "i" ignores case, so "a.b"
                // matches only the text "a.b" in any case.
                filters.Add(filterBuilder.Or(filterBuilder.Regex(u => u.Name, new BsonRegularExpression(Regex.Escape(term), "i"))));
            }

            // With no criteria the filter is Empty and matches every discount.
            return filters.Count > 0 ? filterBuilder.And(filters) : filterBuilder.Empty;
        }
    }
}
