namespace SeldeLia.DevKit.Contracts.Services;

/// <summary>
/// The Orders module's orders, as other modules see them; the host hands it in.
/// </summary>
public interface IOrderAccessorService
{
    Task<long> PaidOrdersCountByPlanId(string planId);
    Task<long> PaidOrdersCountByDiscountId(string discountId);
}
