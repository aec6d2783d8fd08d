/*
 * Carries the values for updating one existing discount, identified by Id, as an immutable
 * command. Every property is set once through the constructor and has only a getter. Data
 * annotations describe how it is validated and labelled: required-field messages come from
 * CoreResource and field labels come from PricingResource keys.
 */
using System.ComponentModel.DataAnnotations;
using SeldeLia.DevKit.Application.Commands;
using SeldeLia.DevKit.Core.Resources;
using SeldeLia.DevKit.Pricing.Domain.Discounts;
using SeldeLia.DevKit.Pricing.Resources;

namespace SeldeLia.DevKit.Pricing.UseCases.Discounts.UpdateDiscount;

internal class UpdateDiscountRequest : BaseCommand
{
    /// <summary>
    /// Arguments are stored exactly as given and nothing is checked here, so a start after the end
    /// or a negative value passes the constructor unchanged.
    /// </summary>
    public UpdateDiscountRequest(string id, string name, DiscountType type, decimal firstCycleValue, decimal subsequentCycleValue,
                                                    DateTime startDateTime, DateTime endDateTime, DiscountStatus status)
    {
        Id = id;
        Name = name;
        Type = type;
        FirstCycleValue = firstCycleValue;
        SubsequentCycleValue = subsequentCycleValue;
        StartDateTime = startDateTime;
        EndDateTime = endDateTime;
        Status = status;
    }

    /// <summary>
    /// Id names the discount to change. It is required but, unlike the other fields, has no display
    /// label.
    /// </summary>
    [Required(ErrorMessageResourceName = nameof(CoreResource.Required), ErrorMessageResourceType = typeof(CoreResource))]
    public string Id { get; }

    [Display(Name = "Discount_Name", ResourceType = typeof(PricingResource))]
    [Required(ErrorMessageResourceName = nameof(CoreResource.Required), ErrorMessageResourceType = typeof(CoreResource))]
    public string Name { get; }

    /// <summary>
    /// Type and Status carry no Required attribute, so each has only a label attached.
    /// </summary>
    [Display(Name = "Discount_Type", ResourceType = typeof(PricingResource))]
    public DiscountType Type { get; }

    [Display(Name = "Discount_FirstCycleValue", ResourceType = typeof(PricingResource))]
    [Required(ErrorMessageResourceName = nameof(CoreResource.Required), ErrorMessageResourceType = typeof(CoreResource))]
    public decimal FirstCycleValue { get; }

    [Display(Name = "Discount_SubsequentCycleValue", ResourceType = typeof(PricingResource))]
    [Required(ErrorMessageResourceName = nameof(CoreResource.Required), ErrorMessageResourceType = typeof(CoreResource))]
    public decimal SubsequentCycleValue { get; }

    [Display(Name = "Discount_StartDateTime", ResourceType = typeof(PricingResource))]
    [Required(ErrorMessageResourceName = nameof(CoreResource.Required), ErrorMessageResourceType = typeof(CoreResource))]
    public DateTime StartDateTime { get; }

    [Display(Name = "Discount_EndDateTime", ResourceType = typeof(PricingResource))]
    [Required(ErrorMessageResourceName = nameof(CoreResource.Required), ErrorMessageResourceType = typeof(CoreResource))]
    public DateTime EndDateTime { get; }

    [Display(Name = "Status", ResourceType = typeof(PricingResource))]
    public DiscountStatus Status { get; }
}
