namespace SeldeLia.DevKit.Core.Helpers;

/// <summary>
/// Options a caller hands to a query.
/// </summary>
public class QueryOptions
{
}
