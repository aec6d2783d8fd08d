/*
 * Handles the discount-names query by passing it straight to the discount repository and returning
 * that dictionary unchanged. The mapper and logger are only handed on to the base handler.
 */
using AutoMapper;
using SeldeLia.DevKit.Application.Queries;
using SeldeLia.DevKit.Pricing.Domain.Discounts;
using MediatR;
using Microsoft.Extensions.Logging;

namespace SeldeLia.DevKit.Pricing.UseCases.Discounts.GetAllDiscountNames;

internal class GetAllDiscountNamesUseCase : BaseQueryHandler, IRequestHandler<GetAllDiscountNamesRequest, IDictionary<string, string>>
{
    private readonly IDiscountRepository _discountRepository;

    public GetAllDiscountNamesUseCase(IMapper mapper, IDiscountRepository discountRepository,
                                ILogger<GetAllDiscountNamesUseCase> logger) : base(mapper, logger)
    {
        _discountRepository = discountRepository;
    }

    public async Task<IDictionary<string, string>> Handle(GetAllDiscountNamesRequest request, CancellationToken cancellationToken)
    {
        // The repository call takes no arguments, so the result does not depend on the request's
        // options or the cancellation token.
        return await _discountRepository.GetAllDiscountNames();
    }
}
