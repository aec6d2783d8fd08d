/*
 * Holds one culture's display text, prices, discount reference, grace period and attribute map for
 * a plan, as a value object. Create forwards to the private constructor, which stores the values,
 * swaps a null attribute map for an empty one, and then runs CheckPolicies. As a result, no
 * instance is returned with a blank name or culture, or with a negative price or grace period.
 */
using SeldeLia.DevKit.Core.Extensions;
using SeldeLia.DevKit.Domain.ValueObjects;

namespace SeldeLia.DevKit.Pricing.Domain.Plans;

public record LocalizedPlan : BaseValueObject
{
    public string DisplayName { get; private set; }
    public string? Description { get; private set; }
    public string? Features { get; private set; }
    public decimal? OneTimePrice { get; private set; }
    public decimal? RecurringPrice { get; private set; }
    public string? DiscountId { get; private set; }
    public int? GracePeriodDays { get; private set; }
    public string Culture { get; private set; }
    public Dictionary<string, string> Attributes { get; private set; }

    public static LocalizedPlan Create(string displayName,
                                       string? description,
                                       string features,
                                       decimal? oneTimePrice,
                                       decimal? recurringPrice,
                                       string? discountId,
                                       int? gracePeriodDays,
                                       Dictionary<string, string>? attributes,
                                       string culture)
                                       => new(displayName, description, features, oneTimePrice, recurringPrice, discountId, gracePeriodDays, attributes, culture);

    private LocalizedPlan(string displayName,
                          string? description,
                          string? features,
                          decimal? oneTimePrice,
                          decimal? recurringPrice,
                          string? discountId,
                          int? gracePeriodDays,
                          Dictionary<string, string>? attributes,
                          string culture)
    {
        DisplayName = displayName;
        Description = description;
        Features = features;
        OneTimePrice = oneTimePrice;
        RecurringPrice = recurringPrice;
        DiscountId = discountId;
        // A null map becomes an empty dictionary, so Attributes is never null for callers.
        Attributes = attributes ?? new Dictionary<string, string>();
        GracePeriodDays = gracePeriodDays;
        Culture = culture;
        // Runs last so the checks see every assigned value, and the first rule that fails throws
        // its exception.
        CheckPolicies();
    }

    protected override void CheckPolicies()
    {
        // The name is checked before the culture, so input that fails both reports the missing
        // name.
        if (DisplayName.IsNullOrEmptyOrWhiteSpace())
        {
            throw PlanExceptions.DisplayNameIsRequired();
        }

        if (Culture.IsNullOrEmptyOrWhiteSpace())
        {
            throw PlanExceptions.CultureIsRequired();
        }

        // These are lifted comparisons, so a null compares false against 0 and passes; only set
        // values are range-checked. For example, null and 0 pass while -0.01 throws, and the same
        // holds for the recurring price and grace days below.
        if (OneTimePrice < 0)
        {
            throw PlanExceptions.OneTimePriceMinRangeIsInvalid();
        }

        if (RecurringPrice < 0)
        {
            throw PlanExceptions.RecurringPriceMinRangeIsInvalid();
        }

        if (GracePeriodDays < 0)
        {
            throw PlanExceptions.GracePeriodDaysMinRangeIsInvalid();
        }
    }
}
