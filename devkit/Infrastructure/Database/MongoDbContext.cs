using System.Reflection;
using System.Runtime.CompilerServices;
using MongoDB.Bson.Serialization;
using MongoDB.Bson.Serialization.Conventions;
using MongoDB.Driver;

namespace SeldeLia.DevKit.Infrastructure.Database;

/// <summary>
/// A module's database: each IMongoCollection property of the derived context is the collection named prefix + property name.
/// </summary>
public abstract class MongoDbContext
{
    static MongoDbContext()
    {
        ConventionRegistry.Register("SeldeLia.DevKit",
            new ConventionPack { new UninitializedCreatorConvention() },
            _ => true);
    }

    protected MongoDbContext(MongoDbSettings mongoDbSettings, string collectionPrefix)
    {
        var database = new MongoClient(mongoDbSettings.ConnectionString).GetDatabase(mongoDbSettings.DatabaseName);

        var collections = GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
           .Where(p => p.PropertyType.IsGenericType && p.PropertyType.GetGenericTypeDefinition() == typeof(IMongoCollection<>));

        foreach (var property in collections)
        {
            var getCollection = typeof(IMongoDatabase).GetMethod(nameof(IMongoDatabase.GetCollection))!
               .MakeGenericMethod(property.PropertyType.GetGenericArguments()[0]);
            property.SetValue(this, getCollection.Invoke(database, [collectionPrefix + property.Name, null]));
        }

        CreateIndexes();
    }

    protected abstract void CreateIndexes();

    /// <summary>
    /// Lets the driver read back aggregates and value objects that only have constructors with parameters:
    /// the object is made without a constructor and its stored members are set on it.
    /// </summary>
    private class UninitializedCreatorConvention : ConventionBase, IClassMapConvention
    {
        public void Apply(BsonClassMap classMap)
        {
            var type = classMap.ClassType;
            if (!type.IsAbstract && type.IsClass &&
                type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) is null)
            {
                classMap.SetCreator(() => RuntimeHelpers.GetUninitializedObject(type));
            }
        }
    }
}
