/*
 * Serves a paged discount search. It fetches one page of matching discounts, counts all matches
 * under the same filters, maps the page to DTOs, and adds each DTO's paid-order count and plan
 * count before returning the page and the total together. The two counts come from separate
 * services, so each DTO costs two extra awaited calls, made one after another.
 */
using AutoMapper;
using SeldeLia.DevKit.Application.Queries;
using SeldeLia.DevKit.Contracts.Dtos;
using SeldeLia.DevKit.Contracts.Services;
using SeldeLia.DevKit.Pricing.Domain.Discounts;
using SeldeLia.DevKit.Pricing.Domain.Plans;
using SeldeLia.DevKit.Pricing.Dtos;
using MediatR;
using Microsoft.Extensions.Logging;

namespace SeldeLia.DevKit.Pricing.UseCases.Discounts.SearchDiscounts;

internal class SearchDiscountsUseCase : BaseQueryHandler, IRequestHandler<SearchDiscountsRequest, SearchOutputDto<GetDiscountDto>>
{
    private readonly IDiscountRepository _discountRepository;
    private readonly IOrderAccessorService _orderAccessorService;
    private readonly IPlanRepository _planRepository;

    public SearchDiscountsUseCase(IDiscountRepository discountRepository, IMapper mapper, ILogger<SearchDiscountsUseCase> logger,
        IOrderAccessorService orderAccessorService, IPlanRepository planRepository) : base(mapper, logger)
    {
        _discountRepository = discountRepository;
        _orderAccessorService = orderAccessorService;
        _planRepository = planRepository;
    }

    public async Task<SearchOutputDto<GetDiscountDto>> Handle(SearchDiscountsRequest request, CancellationToken cancellationToken)
    {
        // Paging and sort order apply only to this query. The count below uses the same term, type
        // and date filters without them, so TotalRecords covers every match and not just this
        // page.
        var discounts = await _discountRepository.SearchAsync(request.Term, request.Type,
                                                            request.PageNumber, request.RecordsPerPage,
                                                            request.SortOrder,
                                                            request.FromDateTime, request.ToDateTime);
        var totalRecords = await _discountRepository.CountAsync(request.Term, request.Type, request.FromDateTime, request.ToDateTime);

        var discountsDto = _mapper.Map<IEnumerable<GetDiscountDto>>(discounts);

        // An empty page skips this loop, and the result then holds only the total.
        foreach (var discountDto in discountsDto)
        {
            discountDto.OrdersCount = await _orderAccessorService.PaidOrdersCountByDiscountId(discountDto.Id);
            discountDto.PlansCount = await _planRepository.CountByDiscountId(discountDto.Id);
        }


        return new SearchOutputDto<GetDiscountDto>()
        {
            TotalRecords = totalRecords,
            Items = discountsDto
        };
    }
}
