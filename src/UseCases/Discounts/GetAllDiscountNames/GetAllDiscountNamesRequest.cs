/*
 * Query message that carries nothing but optional query options and is answered with a dictionary
 * of string pairs.
 */
using SeldeLia.DevKit.Application.Queries;
using SeldeLia.DevKit.Core.Helpers;

namespace SeldeLia.DevKit.Pricing.UseCases.Discounts.GetAllDiscountNames;

internal class GetAllDiscountNamesRequest : BaseQuery<IDictionary<string,string>>
{
    public GetAllDiscountNamesRequest(QueryOptions options = null) : base(options)
    {
    }
}
