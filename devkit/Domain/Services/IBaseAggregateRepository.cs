/*
 * Storage contract for aggregate roots by string id; ConcurrencySafeUpdateAsync takes the version
 * read earlier to detect concurrent changes.
 */
using SeldeLia.DevKit.Domain.Entities;

namespace SeldeLia.DevKit.Domain.Services;

public interface IBaseAggregateRepository<T> where T : AggregateRoot
{
    Task<T?> GetByIdAsync(string id);
    T? GetById(string id);
    Task<IEnumerable<T>> GetListAsync();
    void Add(T aggregate);
    Task AddAsync(T aggregate);
    Task UpdateAsync(T aggregate);
    Task ConcurrencySafeUpdateAsync(T aggregate, int oldVersion);
}
