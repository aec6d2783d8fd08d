/*
 * Persistence contract for discounts. CountAsync and SearchAsync take the same filters, term, type
 * and date range, letting a total count accompany one page of sorted results; GetAllDiscountNames
 * returns a string-to-string map.
 */
using SeldeLia.DevKit.Core.Helpers;
using SeldeLia.DevKit.Domain.Services;

namespace SeldeLia.DevKit.Pricing.Domain.Discounts;

public interface IDiscountRepository : IBaseAggregateRepository<Discount>
{
    bool NameIsUnique(string id, string name);

    Task<long> CountAsync(
        string term,
        DiscountType? type,
        DateTime? fromDateTime,
        DateTime? toDateTime
    );

    Task<IEnumerable<Discount>> SearchAsync(
        string term,
        DiscountType? type,
        int pageNumber,
        int recordsPerPage,
        SortOrder sortOrder,
        DateTime? fromDateTime,
        DateTime? toDateTime
    );

    Task<IDictionary<string, string>> GetAllDiscountNames();
}
