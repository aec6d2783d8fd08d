namespace SeldeLia.DevKit.Infrastructure.Database;

/// <summary>
/// Where the modules' data is kept; the host hands it in.
/// </summary>
public class MongoDbSettings
{
    public string ConnectionString { get; set; } = string.Empty;

    public string DatabaseName { get; set; } = string.Empty;
}
