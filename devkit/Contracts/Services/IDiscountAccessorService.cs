namespace SeldeLia.DevKit.Contracts.Services;

/// <summary>
/// The Pricing module's discounts, as other modules see them.
/// </summary>
public interface IDiscountAccessorService
{
    Task<string?> GetDiscountNameById(string id);
}
