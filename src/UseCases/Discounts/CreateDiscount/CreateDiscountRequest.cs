/*
 * Holds the input for creating a discount: a name, a type, separate values for the first cycle and
 * for later cycles, a start and end time, and a status. Unlike the category requests, every
 * property except Status has a public setter, so a caller can replace the values the constructor
 * sets before the request is handled.
 */
using SeldeLia.DevKit.Application.Commands;
using SeldeLia.DevKit.Core.Resources;
using SeldeLia.DevKit.Pricing.Domain.Discounts;
using SeldeLia.DevKit.Pricing.Resources;
using System.ComponentModel.DataAnnotations;

namespace SeldeLia.DevKit.Pricing.UseCases.Discounts.CreateDiscount
{
    internal class CreateDiscountRequest(string name, DiscountType type, decimal firstCycleValue, decimal subsequentCycleValue, DateTime startDateTime, DateTime endDateTime, DiscountStatus status) : BaseCommand
    {
        [Display(Name = nameof(PricingResource.Discount_Name), ResourceType = typeof(PricingResource))]
        [Required(ErrorMessageResourceName = nameof(CoreResource.Required), ErrorMessageResourceType = typeof(CoreResource))]
        public string Name { get; set; } = name;

        /// <summary>
        /// Type and Status carry only a Display attribute, so neither has a required-field message.
        /// </summary>
        [Display(Name = nameof(PricingResource.Discount_Type), ResourceType = typeof(PricingResource))]
        public DiscountType Type { get; set; } = type;

        /// <summary>
        /// decimal is a value type, so Required never rejects it; a FirstCycleValue of 0 passes,
        /// and this class enforces no range.
        /// </summary>
        [Display(Name = nameof(PricingResource.Discount_FirstCycleValue), ResourceType = typeof(PricingResource))]
        [Required(ErrorMessageResourceName = nameof(CoreResource.Required), ErrorMessageResourceType = typeof(CoreResource))]
        public decimal FirstCycleValue { get; set; } = firstCycleValue;

        [Display(Name = nameof(PricingResource.Discount_SubsequentCycleValue), ResourceType = typeof(PricingResource))]
        [Required(ErrorMessageResourceName = nameof(CoreResource.Required), ErrorMessageResourceType = typeof(CoreResource))]
        public decimal SubsequentCycleValue { get; set; } = subsequentCycleValue;

        /// <summary>
        /// DateTime is likewise never null, so Required passes even for default(DateTime).
        /// </summary>
        [Display(Name = nameof(PricingResource.Discount_StartDateTime), ResourceType = typeof(PricingResource))]
        [Required(ErrorMessageResourceName = nameof(CoreResource.Required), ErrorMessageResourceType = typeof(CoreResource))]
        public DateTime StartDateTime { get; set; } = startDateTime;

        [Display(Name = nameof(PricingResource.Discount_EndDateTime), ResourceType = typeof(PricingResource))]
        [Required(ErrorMessageResourceName = nameof(CoreResource.Required), ErrorMessageResourceType = typeof(CoreResource))]
        public DateTime EndDateTime { get; set; } = endDateTime;

        [Display(Name = nameof(PricingResource.Status), ResourceType = typeof(PricingResource))]
        public DiscountStatus Status { get; } = status;
    }
}
