/*
 * Carries the values for creating a discount: name, type, first and subsequent cycle values, a
 * validity window and a status. Labels come from PricingResource keys and required-field messages
 * from CoreResource. The constructor pre-fills the window, so a new instance starts with a one-day
 * range, and UpdateDiscountDto derives from this class and gets the same defaults.
 */
using System;
using System.ComponentModel.DataAnnotations;
using SeldeLia.DevKit.Core.Resources;
using SeldeLia.DevKit.Pricing.Domain.Discounts;
using SeldeLia.DevKit.Pricing.Resources;

namespace SeldeLia.DevKit.Pricing.Dtos
{
    public class CreateDiscountDto
    {
        /// <summary>
        /// Both bounds read local time through DateTime.Now, so an instance created at 09:30 gets a
        /// start of 09:30 and an end of 09:30 the next day, give or take the moment between the two
        /// separate reads.
        /// </summary>
        public CreateDiscountDto()
        {
            this.StartDateTime = DateTime.Now;
            this.EndDateTime = DateTime.Now.AddDays(1);
        }

        [Display(Name = "Discount_Name", ResourceType = typeof(PricingResource))]
        [Required(ErrorMessageResourceName = "Required", ErrorMessageResourceType = typeof(CoreResource))]
        public string Name { get; set; }

        [Display(Name = "Discount_Type", ResourceType = typeof(PricingResource))]
        public DiscountType Type { get; set; }

        [Display(Name = "Discount_FirstCycleValue", ResourceType = typeof(PricingResource))]
        [Required(ErrorMessageResourceName = "Required", ErrorMessageResourceType = typeof(CoreResource))]
        public decimal FirstCycleValue { get; set; }

        [Display(Name = "Discount_SubsequentCycleValue", ResourceType = typeof(PricingResource))]
        [Required(ErrorMessageResourceName = "Required", ErrorMessageResourceType = typeof(CoreResource))]
        public decimal SubsequentCycleValue { get; set; }

        [Display(Name = "Discount_StartDateTime", ResourceType = typeof(PricingResource))]
        [Required(ErrorMessageResourceName = "Required", ErrorMessageResourceType = typeof(CoreResource))]
        public DateTime StartDateTime { get; set; }

        [Display(Name = "Discount_EndDateTime", ResourceType = typeof(PricingResource))]
        [Required(ErrorMessageResourceName = "Required", ErrorMessageResourceType = typeof(CoreResource))]
        public DateTime EndDateTime { get; set; }

        [Display(Name = "Status", ResourceType = typeof(PricingResource))]
        public DiscountStatus Status { get; set; }
    }
}
