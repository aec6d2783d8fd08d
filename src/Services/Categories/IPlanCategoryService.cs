/*
 * Application-level operations on plan categories, each wrapping its payload in Result; reads
 * return category DTOs, while create and update take input DTOs and return a CommandResult.
 */
using SeldeLia.DevKit.Core.Helpers;
using SeldeLia.DevKit.Pricing.Dtos;

namespace SeldeLia.DevKit.Pricing.Services.Categories;

public interface IPlanCategoryService
{
    Task<Result<GetPlanCategoryDto>> GetCategory(string id, QueryOptions options = null);
    Task<Result<GetPlanCategoryDto>> GetCategoryBySystemName(string systemName);
    Task<Result<IEnumerable<GetPlanCategoryDto>>> GetCategories(QueryOptions options = null);
    Task<Result<CommandResult>> CreateCategory(CreatePlanCategoryDto input);
    Task<Result<CommandResult>> UpdateCategory(string id, UpdatePlanCategoryDto input);
}
