/*
 * Answers a single-discount query. It loads the discount by id and throws if it is absent. It then
 * maps the discount to a DTO and fills in two counts after mapping: paid orders from the order
 * accessor service and plans from the plan repository.
 */
using AutoMapper;
using SeldeLia.DevKit.Application.Queries;
using SeldeLia.DevKit.Contracts.Services;
using SeldeLia.DevKit.Pricing.Domain.Discounts;
using SeldeLia.DevKit.Pricing.Domain.Plans;
using SeldeLia.DevKit.Pricing.Dtos;
using MediatR;
using Microsoft.Extensions.Logging;
using SeldeLia.DevKit.Pricing.Exceptions;

namespace SeldeLia.DevKit.Pricing.UseCases.Discounts.GetDiscount;

internal class GetDiscountUseCase : BaseQueryHandler, IRequestHandler<GetDiscountRequest, GetDiscountDto>
{
    private readonly IDiscountRepository _discountRepository;
    private readonly IOrderAccessorService _orderAccessorService;
    private readonly IPlanRepository _planRepository;

    public GetDiscountUseCase(IMapper mapper, IDiscountRepository discountRepository, ILogger<GetDiscountUseCase> logger
        , IOrderAccessorService orderAccessorService, IPlanRepository planRepository) : base(mapper, logger)
    {
        _discountRepository = discountRepository;
        _orderAccessorService = orderAccessorService;
        _planRepository = planRepository;
    }

    public async Task<GetDiscountDto> Handle(GetDiscountRequest request, CancellationToken cancellationToken)
    {
        var discount = await _discountRepository.GetByIdAsync(request.Id);

        // A missing discount ends the query with the pricing not-found exception for the requested
        // id instead of returning null.
        if (discount is null)
            throw PricingExceptions.DiscountNotFound(request.Id);

        var discountDto = _mapper.Map<GetDiscountDto>(discount);
        // Both counts use the Id of the loaded entity. They are awaited one after the other, after
        // mapping, so they replace whatever the mapper set on these properties.
        discountDto.OrdersCount = await _orderAccessorService.PaidOrdersCountByDiscountId(discount.Id);
        discountDto.PlansCount = await _planRepository.CountByDiscountId(discount.Id);
        return discountDto;
    }
}
