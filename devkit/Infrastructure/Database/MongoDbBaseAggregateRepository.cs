/*
 * Implements the aggregate repository over one MongoDB collection, matching documents on Id. Plain
 * updates replace whatever is stored, while the concurrency-safe update replaces a document only
 * while its stored Version still equals the one the caller read.
 */
using MongoDB.Driver;
using SeldeLia.DevKit.Core.Exceptions;
using SeldeLia.DevKit.Core.Resources;
using SeldeLia.DevKit.Domain.Entities;
using SeldeLia.DevKit.Domain.Services;
using ApplicationException = SeldeLia.DevKit.Application.Exceptions.ApplicationException;

namespace SeldeLia.DevKit.Infrastructure.Database;

/// <summary>
/// Stores the aggregates of one collection, by id.
/// </summary>
public abstract class MongoDbBaseAggregateRepository<T>(IMongoCollection<T> collection) : IBaseAggregateRepository<T>
    where T : AggregateRoot
{
    public async Task<T?> GetByIdAsync(string id) => await collection.Find(a => a.Id == id).FirstOrDefaultAsync();

    public T? GetById(string id) => collection.Find(a => a.Id == id).FirstOrDefault();

    public async Task<IEnumerable<T>> GetListAsync() => await collection.Find(Builders<T>.Filter.Empty).ToListAsync();

    public void Add(T aggregate) => collection.InsertOne(aggregate);

    public Task AddAsync(T aggregate) => collection.InsertOneAsync(aggregate);

    public Task UpdateAsync(T aggregate) => collection.ReplaceOneAsync(a => a.Id == aggregate.Id, aggregate);

    /// <summary>
    /// Replaces the aggregate only where the stored one is still at the version it was read at.
    /// </summary>
    public async Task ConcurrencySafeUpdateAsync(T aggregate, int oldVersion)
    {
        // Example: loaded at version 3, TrackChange raises it to 4, and the save passes oldVersion
        // 3; if another save already stored version 4, nothing matches.
        var result = await collection.ReplaceOneAsync(a => a.Id == aggregate.Id && a.Version == oldVersion, aggregate);

        if (result.MatchedCount == 0)
        {
            // RequestDispatcher turns this exception into a failed Result; the type name and id
            // fill the message's placeholders.
            throw new ApplicationException("Record_Changed_By_Another_Update", typeof(CoreResource),
                [MessagePlaceholder.CreatePlainText(typeof(T).Name), MessagePlaceholder.CreatePlainText(aggregate.Id)]);
        }
    }
}
