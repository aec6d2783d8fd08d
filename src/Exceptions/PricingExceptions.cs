/*
 * Builds "record not found" errors for plans, discounts and plan categories. Each factory returns,
 * rather than throws, an ApplicationException keyed to the shared Record_Not_Found message in
 * CoreResource, with two placeholders: first the entity name as a PricingResource resource, then
 * the key the caller searched for. Only the entity resource differs between the three methods, so
 * another entity type needs its own PricingResource entry and a copy of this shape.
 */
using SeldeLia.DevKit.Application.Exceptions;
using SeldeLia.DevKit.Core.Exceptions;
using SeldeLia.DevKit.Core.Resources;
using SeldeLia.DevKit.Pricing.Resources;
using System.Collections.Generic;

namespace SeldeLia.DevKit.Pricing.Exceptions
{
    internal class PricingExceptions
    {
        /// <summary>
        /// The caller must throw the returned exception; searchedKey goes in as plain text, not as
        /// a resource key.
        /// </summary>
        public static ApplicationException PlanNotFound(string searchedKey)
        {
            return new ApplicationException(
                messageKey: "Record_Not_Found",
                resourceType: typeof(CoreResource),
                messagePlaceholders: new List<MessagePlaceholder>
                {
                    MessagePlaceholder.CreateResource(PricingResource.Plan, typeof(PricingResource)),
                    MessagePlaceholder.CreatePlainText(searchedKey)
                }
                );
        }

        public static ApplicationException DiscountNotFound(string searchedKey)
        {
            return new ApplicationException(
                messageKey: "Record_Not_Found",
                resourceType: typeof(CoreResource),
                messagePlaceholders: new List<MessagePlaceholder>
                {
                    MessagePlaceholder.CreateResource(PricingResource.Discount, typeof(PricingResource)),
                    MessagePlaceholder.CreatePlainText(searchedKey)
                }
                );
        }

        public static ApplicationException PlanCategoryNotFound(string searchedKey)
        {
            return new ApplicationException(
                messageKey: "Record_Not_Found",
                resourceType: typeof(CoreResource),
                messagePlaceholders: new List<MessagePlaceholder>
                {
                    MessagePlaceholder.CreateResource(PricingResource.PlanCategory, typeof(PricingResource)),
                    MessagePlaceholder.CreatePlainText(searchedKey)
                }
                );
        }
    }
}
