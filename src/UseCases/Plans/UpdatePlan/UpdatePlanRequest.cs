/*
 * Command message holding the full new state of an existing plan, identified by Id. The
 * constructor copies every argument into a get-only property, so the properties cannot be
 * reassigned after creation. Attributes mark Id, SystemName, DisplayName and CategoryId as
 * required, with the error text taken from CoreResource.Required. Most properties also get a
 * display name from PricingResource.
 */
using SeldeLia.DevKit.Application.Commands;
using SeldeLia.DevKit.Contracts.Domain;
using SeldeLia.DevKit.Core.Resources;
using SeldeLia.DevKit.Pricing.Domain.Plans;
using SeldeLia.DevKit.Pricing.Resources;
using System.ComponentModel.DataAnnotations;

namespace SeldeLia.DevKit.Pricing.UseCases.Plans.UpdatePlan;

internal class UpdatePlanRequest : BaseCommand
{
    /// <summary>
    /// The parameter order is systemName then displayName, while the handler passes DisplayName
    /// before SystemName to Plan.Update, so positional callers should check each signature.
    /// </summary>
    public UpdatePlanRequest(string id,
        string systemName,
        string displayName,
        string categoryId,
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
        Id = id;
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
        // Stores the caller's dictionary reference itself, so later changes the caller makes to
        // that dictionary are visible through Attributes.
        Attributes = attributes;
        GracePeriodDays = gracePeriodDays;
        Level = level;
    }
    
    [Required(ErrorMessageResourceName = nameof(CoreResource.Required),
        ErrorMessageResourceType = typeof(CoreResource))] public string Id { get; }
    
    [Display(Name = nameof(PricingResource.Plan_SystemName),ResourceType = typeof(PricingResource))]
    [Required(ErrorMessageResourceName = nameof(CoreResource.Required),
        ErrorMessageResourceType = typeof(CoreResource))] public string SystemName { get; }
    [Display(Name = nameof(PricingResource.Plan_DisplayName),ResourceType = typeof(PricingResource))]
    [Required(ErrorMessageResourceName = nameof(CoreResource.Required),
        ErrorMessageResourceType = typeof(CoreResource))] public string DisplayName { get; }
    
    [Display(Name = nameof(PricingResource.Plan_Category), ResourceType = typeof(PricingResource))]
    [Required(ErrorMessageResourceName = nameof(CoreResource.Required),
        ErrorMessageResourceType = typeof(CoreResource))] public string CategoryId { get; }
    
    [Display(Name = nameof(PricingResource.Plan_Description), ResourceType = typeof(PricingResource))]
    public string? Description { get; }
    
    [Display(Name = nameof(PricingResource.Features), ResourceType = typeof(PricingResource))]
    public string? Features { get; }
    
    /// <summary>
    /// Both prices are nullable, so a request may carry only a one-time price, only a recurring
    /// price, or neither; this request does not require either.
    /// </summary>
    [Display(Name = nameof(PricingResource.Plan_OneTimePrice),ResourceType = typeof(PricingResource))]
    public decimal? OneTimePrice { get; }
    
    [Display(Name = nameof(PricingResource.Plan_RecurringPrice),ResourceType = typeof(PricingResource))]
    public decimal? RecurringPrice { get; }
    
    /// <summary>
    /// Unlike the prices, BillingCycle, Status and Level are not nullable and always carry a value.
    /// </summary>
    [Display(Name = nameof(PricingResource.Plan_BillingCycle),ResourceType = typeof(PricingResource))]
    public BillingCycle BillingCycle { get; }
    
    /// <summary>
    /// Optional. When a plan's mapped discount id is blank or matches no stored discount, the plan
    /// read handlers skip discount pricing.
    /// </summary>
    [Display(Name = nameof(PricingResource.Plan_DiscountId),ResourceType = typeof(PricingResource))]
    public string? DiscountId { get; }
    
    [Display(Name = nameof(PricingResource.Status), ResourceType = typeof(PricingResource))]
    public PlanStatus Status { get; }

    [Display(Name = nameof(PricingResource.Plan_Attributes), ResourceType = typeof(PricingResource))]
    public Dictionary<string, string>? Attributes { get; }
    
    [Display(Name = nameof(PricingResource.Plan_GracePeriodDays), ResourceType = typeof(PricingResource))]
    public int? GracePeriodDays { get; }
    
    [Display(Name = nameof(PricingResource.Plan_Level), ResourceType = typeof(PricingResource))]
    public int Level { get; }
}
