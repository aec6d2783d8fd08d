/*
 * Query message that carries the id of one discount and is answered with a GetDiscountDto. Its
 * options argument may be left out, in which case it is null.
 */
using SeldeLia.DevKit.Application.Queries;
using SeldeLia.DevKit.Core.Helpers;
using SeldeLia.DevKit.Pricing.Dtos;

namespace SeldeLia.DevKit.Pricing.UseCases.Discounts.GetDiscount;

internal class GetDiscountRequest : BaseQuery<GetDiscountDto>
{
    public GetDiscountRequest(string id, QueryOptions options = null) : base(options)
    {
        Id = id;
    }

    public string Id { get; }
}
