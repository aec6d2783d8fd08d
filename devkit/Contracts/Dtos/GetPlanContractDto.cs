/*
 * Plan data handed to other modules, holding list prices beside effective prices, the first-order
 * price, billing cycle, discount id and attributes.
 */
using SeldeLia.DevKit.Contracts.Domain;

namespace SeldeLia.DevKit.Contracts.Dtos;

/// <summary>
/// What another module needs to sell a plan.
/// </summary>
public class GetPlanContractDto : GetEntityDto
{
    public string SystemName { get; set; } = string.Empty;

    public string DisplayName { get; set; } = string.Empty;

    public string? CategoryId { get; set; }

    public string? CategorySystemName { get; set; }

    public PlanType Type { get; set; }

    public decimal? OneTimePrice { get; set; }

    public decimal? RecurringPrice { get; set; }

    public decimal? EffectiveOneTimePrice { get; set; }

    public decimal? EffectiveRecurringPrice { get; set; }

    /// <summary>
    /// Unlike the other prices this one is not nullable, so it is zero when nothing sets it.
    /// </summary>
    public decimal FirstOrderPrice { get; set; }

    public BillingCycle BillingCycle { get; set; }

    public string? DiscountId { get; set; }

    /// <summary>
    /// Starts as an empty dictionary, not null, so readers can enumerate it without a check.
    /// </summary>
    public Dictionary<string, string> Attributes { get; set; } = new();

    public int? GracePeriodDays { get; set; }

    public int Level { get; set; }

    public bool IsSubscriptionPlan { get; set; }

    public bool IsProductPlan { get; set; }
}
