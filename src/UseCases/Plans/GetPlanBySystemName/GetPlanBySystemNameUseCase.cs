/*
 * Builds the same plan view as the id lookup, but finds the plan by its system name. After
 * mapping, Handle adds the category names and type and the paid order count. ApplyDiscount then
 * sets the discount state and discounted prices, and SetEffectivePrices derives the effective and
 * first order prices from them. All helpers write into the one DTO that Handle returns, so
 * swapping the two price steps would compute effective prices before the discount is applied.
 */
using AutoMapper;
using SeldeLia.DevKit.Application.Queries;
using SeldeLia.DevKit.Contracts.Services;
using SeldeLia.DevKit.Core.Extensions;
using SeldeLia.DevKit.Domain.Services;
using SeldeLia.DevKit.Pricing.Domain.Categories;
using SeldeLia.DevKit.Pricing.Domain.Discounts;
using SeldeLia.DevKit.Pricing.Domain.Plans;
using SeldeLia.DevKit.Pricing.Dtos;
using SeldeLia.DevKit.Pricing.Exceptions;
using MediatR;
using Microsoft.Extensions.Logging;

namespace SeldeLia.DevKit.Pricing.UseCases.Plans.GetPlanBySystemName;

internal class GetPlanBySystemNameUseCase : BaseQueryHandler, IRequestHandler<GetPlanBySystemNameRequest,GetPlanDto>
{
    private readonly IPlanRepository _planRepository;
    private readonly IOrderAccessorService _orderAccessorService;
    private readonly IDiscountRepository _discountRepository;
    private readonly IPlanCategoryRepository _planCategoryRepository;
    private readonly ICulture _culture;
    
    public GetPlanBySystemNameUseCase(IMapper mapper,IPlanRepository planRepository, ILogger<GetPlanBySystemNameUseCase> logger, IOrderAccessorService orderAccessorService, IDiscountRepository discountRepository, IPlanCategoryRepository planCategoryRepository, ICulture culture) : base(mapper, logger)
    {
        _planRepository = planRepository;
        _orderAccessorService = orderAccessorService;
        _discountRepository = discountRepository;
        _planCategoryRepository = planCategoryRepository;
        _culture = culture;
    }

    public async Task<GetPlanDto> Handle(GetPlanBySystemNameRequest request, CancellationToken cancellationToken)
    {
        var plan = await _planRepository.GetBySystemName(request.SystemName);
        
        if (plan == null)
        {
            // The not-found error carries the system name that was searched, in place of an id.
            throw PricingExceptions.PlanNotFound(request.SystemName);
        }

        var planDto =  _mapper.Map<GetPlanDto>(plan);
        
        var planCategory = await _planCategoryRepository.GetByIdAsync(plan.CategoryId);
        // A plan pointing at a missing category throws here instead of returning without category
        // fields.
        if (planCategory == null) throw PricingExceptions.PlanCategoryNotFound(plan.CategoryId);
        planDto.CategoryDisplayName = planCategory.DisplayName;
        planDto.CategorySystemName = planCategory.SystemName;
        planDto.Type = planCategory.GetPlanType();
        planDto.OrdersCount = await _orderAccessorService.PaidOrdersCountByPlanId(plan.Id);
        
        // Order matters: the effective prices below read the discounted prices written here.
        await ApplyDiscount(plan,planDto);
        
        SetEffectivePrices(plan, planDto);
        
        return planDto;
    }
    
    private void SetEffectivePrices(Plan plan, GetPlanDto planDto)
    {
        planDto.EffectiveOneTimePrice = plan.GetEffectiveOneTimePrice(planDto.DiscountedOneTimePrice,_culture);
        planDto.EffectiveRecurringPrice = plan.GetEffectiveRecurringPrice(planDto.DiscountedRecurringPrice,_culture);
        // Depends on both effective prices, so it stays last.
        planDto.FirstOrderPrice = plan.GetFirstOrderPrice(planDto.EffectiveOneTimePrice,planDto.EffectiveRecurringPrice);
    }

    private async Task ApplyDiscount(Plan plan, GetPlanDto planDto)
    {
        // A blank discount id, or one with no stored discount, returns without touching
        // DiscountState or the discounted prices, so they keep their mapped values.
        if (planDto.DiscountId.IsNullOrEmptyOrWhiteSpace()) return;
        var discount = await _discountRepository.GetByIdAsync(planDto.DiscountId!);
        if (discount == null) return;

        planDto.DiscountState = discount.GetDiscountState();
        planDto.DiscountedOneTimePrice = plan.GetDiscountedOneTimePrice(discount,_culture);
        planDto.DiscountedRecurringPrice = plan.GetDiscountedRecurringPrice(discount,_culture);
    }
}
