using SeldeLia.DevKit.Contracts.Dtos;
using SeldeLia.DevKit.Core.Helpers;

namespace SeldeLia.DevKit.Contracts.Services;

/// <summary>
/// The Pricing module's plans, as other modules see them.
/// </summary>
public interface IPlanAccessorService
{
    Task<Result<GetPlanContractDto>> GetPlanById(string id, QueryOptions? options = null);
    Task<string?> GetPlanDisplayNameById(string id);
    Task<string?> GetPlanSystemNameById(string id);
    Task<string?> GetPlanIdBySystemName(string name);
    Task<IEnumerable<GetPlanListItemDto>> GetPlanListItems();
}
