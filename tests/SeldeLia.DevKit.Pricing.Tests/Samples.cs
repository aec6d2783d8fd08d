/*
 * Builds create inputs with fixed defaults, and adds extension methods on IServiceProvider that
 * resolve the category, discount or plan service, call its create method and return the new
 * record's id. Tests build an input with Category, Discount or Plan and pass it to the matching
 * Create call. A plan input needs a category id, so CreateCategory runs first.
 */
using Microsoft.Extensions.DependencyInjection;
using SeldeLia.DevKit.Contracts.Domain;
using SeldeLia.DevKit.Pricing.Domain.Categories;
using SeldeLia.DevKit.Pricing.Domain.Discounts;
using SeldeLia.DevKit.Pricing.Domain.Plans;
using SeldeLia.DevKit.Pricing.Dtos;
using SeldeLia.DevKit.Pricing.Services.Categories;
using SeldeLia.DevKit.Pricing.Services.Discounts;
using SeldeLia.DevKit.Pricing.Services.Plans;

namespace SeldeLia.DevKit.Pricing.Tests;

/// <summary>
/// Inputs for the module's services, and records made through them.
/// </summary>
internal static class Samples
{
    public static CreatePlanCategoryDto Category(string displayName, string systemName,
        PlanCategoryType categoryType = PlanCategoryType.Subscription, SubscriptionType subscriptionType = SubscriptionType.General) =>
        new() { DisplayName = displayName, SystemName = systemName, CategoryType = categoryType, SubscriptionType = subscriptionType };

    /// <summary>
    /// The same value goes to both cycles, so a later read of SubsequentCycleValue returns it; for
    /// example 5 gives 5m.
    /// </summary>
    public static CreateDiscountDto Discount(string name, DiscountType type, decimal value) =>
        new() { Name = name, Type = type, FirstCycleValue = value, SubsequentCycleValue = value };

    /// <summary>
    /// The defaults are a monthly cycle, a price of 40 and a 3-day grace period. The display name
    /// is the system name plus " plan", so "gamma" becomes "gamma plan", which searches can match.
    /// </summary>
    public static CreatePlanDto Plan(string systemName, string categoryId, int level = 1, decimal? recurringPrice = 40,
        string? discountId = null, PlanStatus status = PlanStatus.Active) =>
        new()
        {
            SystemName = systemName, DisplayName = $"{systemName} plan", CategoryId = categoryId, BillingCycle = BillingCycle.Monthly,
            RecurringPrice = recurringPrice, GracePeriodDays = 3, DiscountId = discountId, Status = status, Level = level
        };

    /// <summary>
    /// This method and CreateDiscount read Value without checking IsSuccess, unlike CreatePlan.
    /// </summary>
    public static async Task<string> CreateCategory(this IServiceProvider provider, CreatePlanCategoryDto input) =>
        (await provider.GetRequiredService<IPlanCategoryService>().CreateCategory(input)).Value!.Id!;

    public static async Task<string> CreateDiscount(this IServiceProvider provider, CreateDiscountDto input) =>
        (await provider.GetRequiredService<IDiscountService>().CreateDiscount(input)).Value!.Id!;

    public static async Task<string> CreatePlan(this IServiceProvider provider, CreatePlanDto input)
    {
        var result = await provider.GetRequiredService<IPlanService>().CreatePlan(input);
        // A failed create throws with the service's message, so the test stops at the call that
        // failed.
        return result.IsSuccess ? result.Value!.Id! : throw new InvalidOperationException(result.Message);
    }
}
