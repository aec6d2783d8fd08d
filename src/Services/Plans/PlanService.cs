/*
 * Wraps plan use cases the same way: each method copies its arguments into a request and awaits
 * the inherited dispatcher. Lookups use SendQuery and create and update use SendCommand. Besides
 * lookup by id, plans can be fetched by system name, or as active plans filtered by a category
 * system name. No validation or mapping happens here beyond copying fields.
 */
using SeldeLia.DevKit.Application.Services;
using SeldeLia.DevKit.Contracts.Dtos;
using SeldeLia.DevKit.Core.Helpers;
using SeldeLia.DevKit.Pricing.Dtos;
using SeldeLia.DevKit.Pricing.UseCases.Plans.CreatePlan;
using SeldeLia.DevKit.Pricing.UseCases.Plans.GetActivePlans;
using SeldeLia.DevKit.Pricing.UseCases.Plans.GetPlan;
using SeldeLia.DevKit.Pricing.UseCases.Plans.GetPlanBySystemName;
using SeldeLia.DevKit.Pricing.UseCases.Plans.SearchPlans;
using SeldeLia.DevKit.Pricing.UseCases.Plans.UpdatePlan;

namespace SeldeLia.DevKit.Pricing.Services.Plans
{
    internal class PlanService(IRequestDispatcher requestDispatcher)
        : ApplicationService(requestDispatcher), IPlanService
    {
        /// <summary>
        /// options defaults to null and is passed on as is, so omitting it sends a request with
        /// null options.
        /// </summary>
        public async Task<Result<GetPlanDto>> GetPlan(string id, QueryOptions? options = null)
        {
            return await _requestDispatcher.SendQuery(new GetPlanRequest(id, options));
        }

        public async Task<Result<GetPlanDto>> GetPlanBySystemName(string name)
        {
            return await _requestDispatcher.SendQuery(new GetPlanBySystemNameRequest(name));
        }

        /// <summary>
        /// Filters by the category's system name, whereas SearchPlans filters by CategoryId.
        /// </summary>
        public async Task<Result<IEnumerable<GetPlanDto>>> GetActivePlans(string categorySystemName)
        {
            return await _requestDispatcher.SendQuery(new GetActivePlansRequest(categorySystemName));
        }

        public async Task<Result<CommandResult>> CreatePlan(CreatePlanDto input)
        {
            // Thirteen fields are copied by position, so keep their order in step with the
            // CreatePlanRequest constructor. UpdatePlanRequest takes the same fields after the id.
            return await _requestDispatcher.SendCommand(
                new CreatePlanRequest(input.SystemName, input.DisplayName, input.CategoryId, input.Description, input.Features, input.OneTimePrice, input.RecurringPrice,
                input.BillingCycle, input.DiscountId, input.Status, input.Attributes, input.GracePeriodDays, input.Level));
        }

        public async Task<Result<CommandResult>> UpdatePlan(string id, UpdatePlanDto input)
        {
            return await _requestDispatcher.SendCommand(
                new UpdatePlanRequest(id, input.SystemName, input.DisplayName, input.CategoryId, input.Description, input.Features, input.OneTimePrice, input.RecurringPrice,
                input.BillingCycle, input.DiscountId, input.Status, input.Attributes, input.GracePeriodDays, input.Level));
        }

        public async Task<Result<SearchOutputDto<GetPlanDto>>> SearchPlans(SearchPlansInputDto input)
        {
            // Filters, paging, sort order and the date window pass through unchanged, with no
            // defaults applied here.
            return await _requestDispatcher.SendQuery(
                new SearchPlansRequest(input.Term, input.DiscountId, input.CategoryId, input.BillingCycle, input.Status, input.PageNumber, input.RecordsPerPage, input.SortOrder, input.FromDateTime, input.ToDateTime));
        }
    }
}
