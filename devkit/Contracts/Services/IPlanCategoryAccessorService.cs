using SeldeLia.DevKit.Contracts.Dtos;

namespace SeldeLia.DevKit.Contracts.Services;

/// <summary>
/// The Pricing module's plan categories, as other modules see them.
/// </summary>
public interface IPlanCategoryAccessorService
{
    Task<string> GetCategoryDisplayName(string id);
    Task<string> GetCategorySystemName(string id);
    Task<IEnumerable<GetPlanCategoryListItemDto>> GetLicenseSubscriptionCategories();
    Task<IEnumerable<GetPlanCategoryListItemDto>> GetProductCategories();
    Task<IEnumerable<GetPlanCategoryListItemDto>> GetSubscriptionCategories();
}
