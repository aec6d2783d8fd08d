/*
 * Models a priced plan as an aggregate root. Plan-wide fields (system name, category, billing
 * cycle, status, level) live on the plan, and per-culture text and prices live in a list of
 * LocalizedPlan values. Creation and Update each write the localization for the culture reported
 * by ICulture, then run CheckPolicies against the plan and category repositories, and only then
 * record a PlanCreated or PlanUpdated event and track the change. Reads resolve a localization by
 * current culture, then default culture, then the first entry, and the discounted and effective
 * price results can feed GetFirstOrderPrice.
 */
using SeldeLia.DevKit.Contracts.Domain;
using SeldeLia.DevKit.Core.Extensions;
using SeldeLia.DevKit.Domain.Entities;
using SeldeLia.DevKit.Domain.Services;
using SeldeLia.DevKit.Pricing.Domain.Categories;
using SeldeLia.DevKit.Pricing.Domain.Discounts;

namespace SeldeLia.DevKit.Pricing.Domain.Plans;

/// <summary>
/// Represents the plan aggregate root.
/// </summary>
public sealed class Plan : AggregateRoot
{
    // System name
    public string? SystemName { get; private set; }
    // Category identifier
    public string? CategoryId { get; private set; }
    // Billing cycle
    public BillingCycle BillingCycle { get; private set; }
    // The current status of the plan
    public PlanStatus Status { get; private set; }
    // Level
    public int Level { get; private set; }

    // List of localized plans
    public List<LocalizedPlan> Localizations { get; private set; }

    /// <summary>
    /// Public factory; all of the work, including validation and the PlanCreated event, happens in
    /// the private constructor.
    /// </summary>
    public static Plan Create(IPlanRepository planRepository,
                              IPlanCategoryRepository planCategoryRepository,
                              ICulture culture,
                              string displayName,
                              string? systemName,
                              string? categoryId,
                              string? description,
                              string? features,
                              decimal? oneTimePrice,
                              decimal? recurringPrice,
                              BillingCycle billingCycle,
                              string? discountId,
                              PlanStatus status,
                              Dictionary<string, string>? attributes,
                              int? gracePeriodDays,
                              int level)
        => new(planRepository, planCategoryRepository, culture, displayName, systemName, categoryId, description,
               features, oneTimePrice, recurringPrice, billingCycle, discountId, status, attributes, gracePeriodDays,
               level);

    /// <summary>
    /// Replaces only the current culture's localization and leaves entries for other cultures as
    /// they are. Plan-wide fields are assigned before validation so CheckPolicies sees the new
    /// values, which means a failing check throws after these assignments and the list change have
    /// already been made.
    /// </summary>
    public void Update(IPlanRepository planRepository,
                       IPlanCategoryRepository planCategoryRepository,
                       ICulture culture,
                       string displayName,
                       string? systemName,
                       string? categoryId,
                       string? description,
                       string? features,
                       decimal? oneTimePrice,
                       decimal? recurringPrice,
                       BillingCycle billingCycle,
                       string? discountId,
                       PlanStatus status,
                       Dictionary<string, string>? attributes,
                       int? gracePeriodDays,
                       int level)
    {
        SystemName = systemName;
        CategoryId = categoryId;
        BillingCycle = billingCycle;
        Status = status;
        Level = level;

        var currentCulture = culture.GetCurrentCultureName();

        var existingLocalization = Localizations.FirstOrDefault(l => l.Culture == currentCulture);

        // Building the value runs LocalizedPlan's own checks, so a blank name or a negative amount
        // throws here before the list is touched. The recurring price goes through
        // GetRecurringPrice, so a OneTime cycle stores null whatever value was supplied.
        var newLocalization = LocalizedPlan.Create(displayName,
                                                   description,
                                                   features,
                                                   oneTimePrice,
                                                   GetRecurringPrice(billingCycle, recurringPrice),
                                                   discountId,
                                                   gracePeriodDays,
                                                   attributes,
                                                   currentCulture);

        // Removing and then adding puts the updated entry at the end of the list, which affects
        // the first-entry fallback in GetLocalizedPlan.
        if (existingLocalization != null)
        {
            Localizations.Remove(existingLocalization);
        }

        Localizations.Add(newLocalization);

        CheckPolicies(planRepository, planCategoryRepository, culture);

        // The event is recorded only after every check has passed.
        AddDomainEvent(new PlanUpdated(Id, SystemName));

        TrackChange(nameof(PlanUpdated));
    }

    /// <summary>
    /// Resolves the localized plan and discounts its one-time price. A null price is returned as
    /// null without calling the discount, and the boolean passed to ApplyDiscount is true here and
    /// false in the recurring variant.
    /// </summary>
    public decimal? GetDiscountedOneTimePrice(Discount discount, ICulture culture)
    {
        var plan = GetLocalizedPlan(culture);

        if (plan.OneTimePrice.HasValue)
        {
            return discount.ApplyDiscount(plan.OneTimePrice.Value, true);
        }

        return plan.OneTimePrice;
    }

    public decimal? GetDiscountedRecurringPrice(Discount discount, ICulture culture)
    {
        var plan = GetLocalizedPlan(culture);

        if (plan.RecurringPrice.HasValue)
        {
            return discount.ApplyDiscount(plan.RecurringPrice.Value, false);
        }

        return plan.RecurringPrice;
    }

    /// <summary>
    /// Prefers a supplied discounted price and otherwise falls back to the localized base price.
    /// For example, discounted null with a base of 50 returns 50, while discounted 40 returns 40
    /// without resolving a localization.
    /// </summary>
    public decimal? GetEffectiveOneTimePrice(decimal? discountedOneTimePrice, ICulture culture)
    {
        if (discountedOneTimePrice.HasValue)
        {
            return discountedOneTimePrice;
        }

        var plan = GetLocalizedPlan(culture);

        return plan.OneTimePrice;
    }

    public decimal? GetEffectiveRecurringPrice(decimal? discountedRecurringPrice, ICulture culture)
    {
        if (discountedRecurringPrice.HasValue)
        {
            return discountedRecurringPrice;
        }

        var plan = GetLocalizedPlan(culture);

        return plan.RecurringPrice;
    }

    /// <summary>
    /// For a OneTime cycle the one-time price is required, and .Value throws
    /// InvalidOperationException if it is null. Other cycles charge the one-time price when present
    /// and otherwise the recurring price: one-time 20 with recurring 10 gives 20, and one-time null
    /// with recurring 10 gives 10.
    /// </summary>
    public decimal GetFirstOrderPrice(decimal? effectiveOneTimePrice, decimal? effectiveRecurringPrice)
    {
        if (BillingCycle == BillingCycle.OneTime)
        {
            return effectiveOneTimePrice!.Value;
        }

        return effectiveOneTimePrice ?? effectiveRecurringPrice!.Value;
    }

    // Method to get the desired LocalizedPlan, falling back to any available or default one if necessary
    public LocalizedPlan GetLocalizedPlan(ICulture culture)
    {
        // Both a null and an empty list throw, so callers never get null back.
        if (Localizations == null || !Localizations.Any())
        {
            throw PlanExceptions.NoLocalizationsAvailable();
        }

        var currentCulture = culture.GetCurrentCultureName();

        // Try to get the requested LocalizedPlan
        var localizedEntity = Localizations.FirstOrDefault(l => l.Culture == currentCulture);

        if (localizedEntity != null)
        {
            return localizedEntity;
        }

        // If not found, get the default LocalizedPlan
        var defaultCulture = culture.GetDefaultCultureName();

        localizedEntity = Localizations.FirstOrDefault(l => l.Culture == defaultCulture);

        if (localizedEntity != null)
        {
            return localizedEntity;
        }

        // If still not found, return the first available LocalizedPlan
        return Localizations.FirstOrDefault() ?? throw PlanExceptions.NoLocalizationsAvailable();
    }

    /// <summary>
    /// No invariants are checked here; plan rules are enforced by the private CheckPolicies, which
    /// needs the repositories and the culture.
    /// </summary>
    protected override void CheckInvariants()
    {
    }

    /// <summary>
    /// A OneTime cycle drops the recurring price to null. For example, OneTime with 9.99 stores
    /// null, while any other cycle keeps 9.99.
    /// </summary>
    private decimal? GetRecurringPrice(BillingCycle billingCycle, decimal? recurringPrice)
    {
        if (billingCycle == BillingCycle.OneTime)
        {
            return null;
        }

        return recurringPrice;
    }

    /// <summary>
    /// Checks run in order and the first failure throws. Plan-wide fields are checked before the
    /// repository queries, so those queries receive a non-blank category id and a system name that
    /// is non-blank and passes IsAlphanumericAndUnderscore.
    /// </summary>
    private void CheckPolicies(IPlanRepository planRepository,
                               IPlanCategoryRepository planCategoryRepository,
                               ICulture culture)
    {
        if (CategoryId.IsNullOrEmptyOrWhiteSpace())
        {
            throw PlanExceptions.CategoryIdIsRequired();
        }

        if (SystemName.IsNullOrEmptyOrWhiteSpace())
        {
            throw PlanExceptions.SystemNameIsRequired();
        }

        if (!SystemName.IsAlphanumericAndUnderscore())
        {
            throw PlanExceptions.SystemNameMustContainOnlyAlphanumericAndUnderscore();
        }

        if (Level < 0)
        {
            throw PlanExceptions.LevelMinRangeIsInvalid();
        }

        // Level uniqueness is queried with the plan's category, while the system name query takes
        // no category; both calls pass this plan's Id.
        if (!planRepository.LevelIsUnique(Id, CategoryId, Level))
        {
            throw PlanExceptions.LevelMustBeUnique();
        }

        if (!planRepository.SystemNameIsUnique(Id, SystemName))
        {
            throw PlanExceptions.SystemNameMustBeUnique();
        }

        // Only the localization that GetLocalizedPlan resolves is validated here; other cultures'
        // entries are not re-checked.
        var plan = GetLocalizedPlan(culture);

        if (plan.DisplayName.IsNullOrEmptyOrWhiteSpace())
        {
            throw PlanExceptions.DisplayNameIsRequired();
        }

        // Non-OneTime cycles need a grace period, while OneTime plans may leave it null.
        if (BillingCycle != BillingCycle.OneTime && plan.GracePeriodDays is null)
        {
            throw PlanExceptions.GracePeriodDaysIsRequired();
        }

        if (plan.GracePeriodDays < 0)
        {
            throw PlanExceptions.GracePeriodDaysMinRangeIsInvalid();
        }

        if (plan.OneTimePrice < 0)
        {
            throw PlanExceptions.OneTimePriceMinRangeIsInvalid();
        }

        if (plan.RecurringPrice < 0)
        {
            throw PlanExceptions.RecurringPriceMinRangeIsInvalid();
        }

        // Which prices are required depends on both cycle and category: a OneTime cycle or a
        // Product category needs a one-time price, and any non-OneTime cycle needs a recurring
        // price. For example, a non-OneTime plan in a Product category needs both.
        if (BillingCycle == BillingCycle.OneTime && plan.OneTimePrice is null)
        {
            throw PlanExceptions.OneTimePriceIsRequired();
        }

        if (planCategoryRepository.GetCategoryType(CategoryId) == PlanCategoryType.Product &&
            plan.OneTimePrice is null)
        {
            throw PlanExceptions.OneTimePriceIsRequired();
        }

        if (BillingCycle != BillingCycle.OneTime && plan.RecurringPrice is null)
        {
            throw PlanExceptions.RecurringPriceIsRequired();
        }
    }

    private Plan(IPlanRepository planRepository,
                 IPlanCategoryRepository planCategoryRepository,
                 ICulture culture,
                 string displayName,
                 string? systemName,
                 string? categoryId,
                 string? description,
                 string? features,
                 decimal? oneTimePrice,
                 decimal? recurringPrice,
                 BillingCycle billingCycle,
                 string? discountId,
                 PlanStatus status,
                 Dictionary<string, string>? attributes,
                 int? gracePeriodDays,
                 int level)
    {
        SystemName = systemName;
        CategoryId = categoryId;
        BillingCycle = billingCycle;
        Status = status;
        Level = level;

        Localizations = new List<LocalizedPlan>();

        // The first localization uses the current culture name. CheckPolicies therefore finds it
        // by culture, or falls back to it as the only entry.
        var localizedPlan = LocalizedPlan.Create(displayName,
                                                 description,
                                                 features,
                                                 oneTimePrice,
                                                 GetRecurringPrice(billingCycle, recurringPrice),
                                                 discountId,
                                                 gracePeriodDays,
                                                 attributes,
                                                 culture.GetCurrentCultureName());

        Localizations.Add(localizedPlan);

        CheckPolicies(planRepository, planCategoryRepository, culture);

        AddDomainEvent(new PlanCreated(Id, SystemName));

        TrackChange(nameof(PlanCreated));
    }
}
