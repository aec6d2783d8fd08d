// Stand-in for the host's Orders module, which hands the Pricing module IOrderAccessorService.
// It is made with the paid orders it knows (plan id, discount id) and counts them.
using SeldeLia.DevKit.Contracts.Services;

namespace SeldeLia.DevKit.Orders;

public class OrderAccessorService(IEnumerable<(string PlanId, string? DiscountId)> paidOrders) : IOrderAccessorService
{
    private readonly List<(string PlanId, string? DiscountId)> _paidOrders = paidOrders.ToList();

    public Task<long> PaidOrdersCountByPlanId(string planId) =>
        Task.FromResult((long)_paidOrders.Count(o => o.PlanId == planId));

    public Task<long> PaidOrdersCountByDiscountId(string discountId) =>
        Task.FromResult((long)_paidOrders.Count(o => o.DiscountId == discountId));
}
