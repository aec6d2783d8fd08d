/*
 * Immutable command that holds every value needed to create a pricing plan; the create-plan
 * handler hands these values unchanged to Plan.Create. Each property's Display name is a key into
 * PricingResource. Only the system name, display name and category id are marked Required, and
 * each of them reports CoreResource's Required message.
 */
using System.ComponentModel.DataAnnotations;
using SeldeLia.DevKit.Application.Commands;
using SeldeLia.DevKit.Contracts.Domain;
using SeldeLia.DevKit.Core.Resources;
using SeldeLia.DevKit.Pricing.Domain.Plans;
using SeldeLia.DevKit.Pricing.Resources;

namespace SeldeLia.DevKit.Pricing.UseCases.Plans.CreatePlan;

internal class CreatePlanRequest : BaseCommand
{
    /// <summary>
    /// Parameters are copied to get-only properties with no checks. The attributes dictionary is
    /// stored as the same reference the caller passed, so later changes by the caller show through
    /// this command.
    /// </summary>
    public CreatePlanRequest(string systemName, string displayName, string categoryId,
                                                   string? description, string features, decimal? oneTimePrice,
                                                   decimal? recurringPrice, BillingCycle billingCycle,
                                                   string? discountId, PlanStatus status, Dictionary<string, string> attributes, int? gracePeriodDays, int level)
    {
        CategoryId = categoryId;
        SystemName = systemName;
        DisplayName = displayName;
        Description = description;
        Features = features;
        OneTimePrice = oneTimePrice;
        RecurringPrice = recurringPrice;
        BillingCycle = billingCycle;
        DiscountId = discountId;
        Status = status;
        Attributes = attributes;
        GracePeriodDays = gracePeriodDays;
        Level = level;
    }

    /// <summary>
    /// Required attribute: a null value fails validation with CoreResource's Required message,
    /// shown under the PricingResource Plan_SystemName label.
    /// </summary>
    [Display(Name = "Plan_SystemName", ResourceType = typeof(PricingResource))]
    [Required(ErrorMessageResourceName = nameof(CoreResource.Required), ErrorMessageResourceType = typeof(CoreResource))]
    public string SystemName { get; }

    [Display(Name = "Plan_DisplayName", ResourceType = typeof(PricingResource))]
    [Required(ErrorMessageResourceName = nameof(CoreResource.Required), ErrorMessageResourceType = typeof(CoreResource))]
    public string DisplayName { get; }

    [Display(Name = "Plan_Category", ResourceType = typeof(PricingResource))]
    [Required(ErrorMessageResourceName = nameof(CoreResource.Required), ErrorMessageResourceType = typeof(CoreResource))]
    public string CategoryId { get; }

    [Display(Name = "Plan_Description", ResourceType = typeof(PricingResource))]
    public string? Description { get; }

    /// <summary>
    /// Features is non-nullable but, unlike the three properties above, has no Required attribute.
    /// </summary>
    [Display(Name = "Features", ResourceType = typeof(PricingResource))]
    public string Features { get; }

    /// <summary>
    /// Both prices are nullable, and no attribute requires either of them.
    /// </summary>
    [Display(Name = "Plan_OneTimePrice", ResourceType = typeof(PricingResource))]
    public decimal? OneTimePrice { get; }

    [Display(Name = "Plan_RecurringPrice", ResourceType = typeof(PricingResource))]
    public decimal? RecurringPrice { get; }

    [Display(Name = "Plan_BillingCycle", ResourceType = typeof(PricingResource))]
    public BillingCycle BillingCycle { get; }

    /// <summary>
    /// May be null, in which case the plan is created without a discount id.
    /// </summary>
    [Display(Name = "Plan_DiscountId", ResourceType = typeof(PricingResource))]
    public string? DiscountId { get; }

    [Display(Name = "Status", ResourceType = typeof(PricingResource))]
    public PlanStatus Status { get; }

    [Display(Name = "Plan_Attributes", ResourceType = typeof(PricingResource))]
    public Dictionary<string, string> Attributes { get; }

    /// <summary>
    /// GracePeriodDays may be null, while Level is a non-nullable int with no range attribute.
    /// </summary>
    [Display(Name = "Plan_GracePeriodDays", ResourceType = typeof(PricingResource))]
    public int? GracePeriodDays { get; }

    [Display(Name = "Plan_Level", ResourceType = typeof(PricingResource))]
    public int Level { get; }
}
