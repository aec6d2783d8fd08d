/*
 * Builds the list of active plans, optionally narrowed to one category, as DTOs carrying category
 * details, paid-order counts, discount state and prices. Handle resolves the category system name
 * to an id and loads the plans. For each plan it then looks up the plan's category, maps the plan
 * and fills the extra fields. Pricing runs in a fixed order: ApplyDiscount sets the discounted
 * prices, SetEffectivePrices reads them to derive effective prices, and the first order price is
 * derived from those. A missing category, whether named in the request or referenced by a plan,
 * throws and ends the whole request.
 */
using SeldeLia.DevKit.Application.Queries;
using SeldeLia.DevKit.Contracts.Services;
using SeldeLia.DevKit.Core.Extensions;
using SeldeLia.DevKit.Pricing.Domain.Categories;
using SeldeLia.DevKit.Pricing.Domain.Discounts;
using SeldeLia.DevKit.Pricing.Domain.Plans;
using SeldeLia.DevKit.Pricing.Exceptions;
using SeldeLia.DevKit.Pricing.Dtos;
using Microsoft.Extensions.Logging;
using AutoMapper;
using MediatR;
using SeldeLia.DevKit.Domain.Services;

namespace SeldeLia.DevKit.Pricing.UseCases.Plans.GetActivePlans;


internal class GetActivePlansUseCase : BaseQueryHandler, IRequestHandler<GetActivePlansRequest, IEnumerable<GetPlanDto>>
{
    private readonly IPlanRepository _planRepository;
    private readonly IOrderAccessorService _orderAccessorService;
    private readonly IDiscountRepository _discountRepository;
    private readonly IPlanCategoryRepository _planCategoryRepository;
    private readonly ICulture _culture;

    public GetActivePlansUseCase(IMapper mapper, IPlanRepository planRepository, ILogger<GetActivePlansUseCase> logger, IOrderAccessorService orderAccessorService,
                                IDiscountRepository discountRepository, IPlanCategoryRepository planCategoryRepository, ICulture culture) : base(mapper, logger)
    {
        _planRepository = planRepository;
        _orderAccessorService = orderAccessorService;
        _discountRepository = discountRepository;
        _planCategoryRepository = planCategoryRepository;
        _culture = culture;
    }

    public async Task<IEnumerable<GetPlanDto>> Handle(GetActivePlansRequest request, CancellationToken cancellationToken)
    {
        // A blank system name yields an empty id, which is passed to GetActivePlans as is.
        var categoryId = await GetCategoryId(request.CategorySystemName);
        var plansDto = new List<GetPlanDto>();
        var plans = await _planRepository.GetActivePlans(categoryId);


        foreach (var plan in plans)
        {
            // The category is looked up per plan, so a list of n plans costs n category reads plus
            // n order-count calls.
            var category = await _planCategoryRepository.GetByIdAsync(plan.CategoryId);
            if (category is null)
                throw PricingExceptions.PlanCategoryNotFound(plan.CategoryId);

            var planDto = _mapper.Map<GetPlanDto>(plan);
            planDto.OrdersCount = await _orderAccessorService.PaidOrdersCountByPlanId(plan.Id);
            planDto.CategoryDisplayName = category.DisplayName;
            planDto.CategorySystemName = category.SystemName;
            planDto.Type = category.GetPlanType();
            // ApplyDiscount must run first, because SetEffectivePrices reads the discounted prices
            // it writes.
            await ApplyDiscount(plan, planDto);
            SetEffectivePrices(plan, planDto);
            plansDto.Add(planDto);
        }

        return plansDto;
    }    

    private async Task<string> GetCategoryId(string categorySystemName)
    {
        if (categorySystemName.IsNullOrEmptyOrWhiteSpace())
            return string.Empty;

        var category = await _planCategoryRepository.GetBySystemName(categorySystemName);
        if (category is null)
            throw PricingExceptions.PlanCategoryNotFound(categorySystemName);

        return category.Id;
    }

    private void SetEffectivePrices(Plan plan, GetPlanDto planDto)
    {
        planDto.EffectiveOneTimePrice = plan.GetEffectiveOneTimePrice(planDto.DiscountedOneTimePrice, _culture);
        planDto.EffectiveRecurringPrice = plan.GetEffectiveRecurringPrice(planDto.DiscountedRecurringPrice, _culture);
        // Uses the two effective prices just set above, so this line has to stay after them.
        planDto.FirstOrderPrice = plan.GetFirstOrderPrice(planDto.EffectiveOneTimePrice, planDto.EffectiveRecurringPrice);
    }


    private async Task ApplyDiscount(Plan plan, GetPlanDto planDto)
    {
        // If there is no discount id, or the id matches no discount, the DTO keeps whatever
        // discount fields the mapper set and no error is raised.
        if (planDto.DiscountId.IsNullOrEmptyOrWhiteSpace())
            return;

        var discount = await _discountRepository.GetByIdAsync(planDto.DiscountId!);

        if (discount == null)
            return;

        planDto.DiscountState = discount.GetDiscountState();
        planDto.DiscountedOneTimePrice = plan.GetDiscountedOneTimePrice(discount, _culture);
        planDto.DiscountedRecurringPrice = plan.GetDiscountedRecurringPrice(discount, _culture);
    }
}
