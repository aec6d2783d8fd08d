/*
 * Plan-category reads and writes are each turned into a request object and handed to the
 * dispatcher. Lookups by id, by system name or as a list go through SendQuery, and create and
 * update go through SendCommand. The dispatcher's Result is returned unchanged, and no method here
 * checks input or touches storage itself.
 */
using SeldeLia.DevKit.Application.Services;
using SeldeLia.DevKit.Core.Helpers;
using SeldeLia.DevKit.Pricing.Dtos;
using SeldeLia.DevKit.Pricing.UseCases.Categories.CreateCategory;
using SeldeLia.DevKit.Pricing.UseCases.Categories.GetCategories;
using SeldeLia.DevKit.Pricing.UseCases.Categories.GetCategory;
using SeldeLia.DevKit.Pricing.UseCases.Categories.GetCategoryBySystemName;
using SeldeLia.DevKit.Pricing.UseCases.Categories.UpdateCategory;

namespace SeldeLia.DevKit.Pricing.Services.Categories;

internal class PlanCategoryService(IRequestDispatcher requestDispatcher) : ApplicationService(requestDispatcher), IPlanCategoryService
{
    public async Task<Result<GetPlanCategoryDto>> GetCategory(string id, QueryOptions? options = null)
    {
        var query = new GetCategoryRequest(id, options);
        return await _requestDispatcher.SendQuery(query);
    }

    public async Task<Result<GetPlanCategoryDto>> GetCategoryBySystemName(string systemName)
    {
        var query = new GetCategoryBySystemNameRequest(systemName);
        return await _requestDispatcher.SendQuery(query);
    }

    public async Task<Result<IEnumerable<GetPlanCategoryDto>>> GetCategories(QueryOptions? options = null)
    {
        var query = new GetCategoriesRequest(options);
        return await _requestDispatcher.SendQuery(query);
    }

    public async Task<Result<CommandResult>> CreateCategory(CreatePlanCategoryDto input)
    {
        // Only these four DTO fields are carried, in this order. A null input throws here, before
        // anything is dispatched.
        var cmd = new CreateCategoryRequest(input.DisplayName, input.SystemName, input.CategoryType, input.SubscriptionType);
        return await _requestDispatcher.SendCommand(cmd);
    }

    public async Task<Result<CommandResult>> UpdateCategory(string id, UpdatePlanCategoryDto input)
    {
        // The target id is passed apart from the DTO, so the request pairs which category to
        // change with its new values.
        var cmd = new UpdateCategoryRequest(id, input.DisplayName, input.SystemName, input.CategoryType, input.SubscriptionType);
        return await _requestDispatcher.SendCommand(cmd);
    }
}
