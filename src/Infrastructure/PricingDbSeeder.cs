/*
 * Fills an empty pricing database with one sample category, one percentage discount and three
 * monthly plans. SeedPricingData opens a service scope, resolves the PricingDbContext and runs the
 * three seeders in order; the plan seeder takes the ids of the first category and discount it
 * finds, so it must run after the other two. Each seeder checks only its own collection and
 * returns if that holds any document, so repeated runs add nothing, and a database with existing
 * categories or discounts gets plans linked to whichever of those the query returns first. Domain
 * objects come from the Create factories with repositories resolved from the same scope and are
 * stored through repository Add calls.
 */
using SeldeLia.DevKit.Contracts.Domain;
using SeldeLia.DevKit.Domain.Services;
using SeldeLia.DevKit.Pricing.Domain.Categories;
using SeldeLia.DevKit.Pricing.Domain.Discounts;
using SeldeLia.DevKit.Pricing.Domain.Plans;
using Microsoft.Extensions.DependencyInjection;
using MongoDB.Driver;

namespace SeldeLia.DevKit.Pricing.Infrastructure
{
    internal static class PricingDbSeeder
    {
        public static void SeedPricingData(this IServiceProvider serviceProvider)
        {
            // The using declaration keeps the scope, and the scoped context and repositories
            // resolved from it, alive until this method returns.
            using var scope = serviceProvider.CreateScope();
            var pricingDbContext = scope.ServiceProvider.GetService<PricingDbContext>();

            scope.SeedSampleCategory(pricingDbContext);
            scope.SeedSampleDiscount(pricingDbContext);
            scope.SeedSamplePlans(pricingDbContext);
        }

        private static void SeedSampleCategory(this IServiceScope serviceScope, PricingDbContext dbContext)
        {
            // An always-true filter with Any tests whether the collection has at least one
            // document; if it does, nothing is seeded, even when none of those documents is the
            // sample.
            if (dbContext.PlanCategories.Find(_ => true).Any())
                return;

            var planCategoryRepository = serviceScope.ServiceProvider.GetService<IPlanCategoryRepository>();

            var subscriptionCategory = PlanCategory.Create(
                planCategoryRepository,
                displayName: "Sample Category",
                systemName: "sample_category",
                PlanCategoryType.Subscription,
                SubscriptionType.General);

            planCategoryRepository.Add(subscriptionCategory);
        }

        private static void SeedSampleDiscount(this IServiceScope serviceScope, PricingDbContext dbContext)
        {
            if (dbContext.Discounts.Find(d => true).Any())
                return;

            var discountRepository = serviceScope.ServiceProvider.GetService<IDiscountRepository>();
            // Percentage type with 10 for the first and subsequent cycles; the start is one day
            // before now so the window already covers the moment of seeding, the end is one year
            // after now, and the status is Active.
            var discount = Discount.Create(discountRepository: discountRepository,
                            name: "Sample Discount",
                            type: DiscountType.Percentage,
                            firstCycleValue: 10,
                            subsequentCycleValue: 10,
                            startDateTime: DateTime.Now.AddDays(-1),
                            endDateTime: DateTime.Now.AddYears(1),
                            DiscountStatus.Active);

            discountRepository.Add(discount);
        }

        private static void SeedSamplePlans(this IServiceScope serviceScope, PricingDbContext dbContext)
        {
            var basicPlanPrice = 10;
            var businessPlanPrice = 60;
            var enterprisePlanPrice = 90;

            if (dbContext.Plans.Find(b => true).Any())
                return;

            // FirstOrDefault()?.Id yields null when the collection is empty, and that null is then
            // passed as categoryId; with no sort, "first" is whichever document the query returns
            // first.
            var samplePlanCategory = dbContext.PlanCategories.Find(c => true).FirstOrDefault()?.Id;

            // Same lookup for the discount, giving the discountId shared by all three plans.
            var sampleDiscount = dbContext.Discounts.Find(d => true).FirstOrDefault()?.Id;

            var planRepository = serviceScope.ServiceProvider.GetService<IPlanRepository>();
            var planCategoryRepository = serviceScope.ServiceProvider.GetService<IPlanCategoryRepository>();
            var culture = serviceScope.ServiceProvider.GetService<ICulture>();

            // Basic plan has no one-time charge and costs 10 per month; business and enterprise
            // charge 60 and 90 both once and monthly. All three share the category, discount, five
            // grace days and text templates, and the last argument runs 0, 1, 2 in order of price.
            var basicPlan = Plan.Create(
                planRepository,
                planCategoryRepository,
                culture,
                displayName: "Basic Plan",
                systemName: "basic_plan",
                categoryId: samplePlanCategory,
                description: GetDefaultPlanDescriptionTemplate(),
                features: GetDefaultPlanFeaturesTemplate(),
                oneTimePrice: 0,
                recurringPrice: basicPlanPrice,
                BillingCycle.Monthly,
                discountId: sampleDiscount,
                PlanStatus.Active,
                new Dictionary<string, string>(),
                gracePeriodDays: 5,
                0);

            var businessPlan = Plan.Create(
                planRepository,
                planCategoryRepository,
                culture,
                displayName: "Business Plan",
                systemName: "business_plan",
                categoryId: samplePlanCategory,
                description: GetDefaultPlanDescriptionTemplate(),
                features: GetDefaultPlanFeaturesTemplate(),
                oneTimePrice: businessPlanPrice,
                recurringPrice: businessPlanPrice,
                BillingCycle.Monthly,
                discountId: sampleDiscount,
                PlanStatus.Active,
                new Dictionary<string, string>(),
                gracePeriodDays: 5,
                1);

            var enterprisePlan = Plan.Create(
                planRepository,
                planCategoryRepository,
                culture,
                displayName: "Enterprise Plan",
                systemName: "enterprise_plan",
                categoryId: samplePlanCategory,
                description: GetDefaultPlanDescriptionTemplate(),
                features: GetDefaultPlanFeaturesTemplate(),
                oneTimePrice: enterprisePlanPrice,
                recurringPrice: enterprisePlanPrice,
                BillingCycle.Monthly,
                discountId: sampleDiscount,
                PlanStatus.Active,
                new Dictionary<string, string>(),
                gracePeriodDays: 5,
                2);

            // The Add calls come only after all three Create calls, so an exception from any
            // Create leaves Plans empty and the next run tries again.
            planRepository.Add(basicPlan);
            planRepository.Add(businessPlan);
            planRepository.Add(enterprisePlan);
        }

        /// <summary>
        /// Placeholder text stored as each plan's description.
        /// </summary>
        private static string GetDefaultPlanDescriptionTemplate()
        {
            return @"Please replace this text with your own real description that highlights the key benefits of your pricing plan";
        }

        /// <summary>
        /// Returns one HTML fragment shared by all three plans: a list of five features, each a
        /// text span plus an icon span, with three marked cb-available with a check-circle icon and
        /// two marked cb-unavailable with an x-circle icon.
        /// </summary>
        private static string GetDefaultPlanFeaturesTemplate()
        {
            // In this verbatim string each doubled quote becomes a single quote, and the leading
            // line break and indentation are kept in the stored value.
            return @"
                    <div class=""cb-pricing-features"">
                        <ul class=""cb-features-list"">
                            <li class=""cb-feature-item"">
                                <span class=""cb-feature-text"">Essential Features</span>
                                <span class=""cb-feature-icon cb-available""><i class=""bi bi-check-circle""></i></span>
                            </li>
                            <li class=""cb-feature-item"">
                                <span class=""cb-feature-text"">24/7 Support</span>
                                <span class=""cb-feature-icon cb-available""><i class=""bi bi-check-circle""></i></span>
                            </li>
                            <li class=""cb-feature-item"">
                                <span class=""cb-feature-text"">Advanced Analytics</span>
                                <span class=""cb-feature-icon cb-unavailable""><i class=""bi bi-x-circle""></i></span>
                            </li>
                            <li class=""cb-feature-item"">
                                <span class=""cb-feature-text"">Premium Templates</span>
                                <span class=""cb-feature-icon cb-unavailable""><i class=""bi bi-x-circle""></i></span>
                            </li>
                            <li class=""cb-feature-item"">
                                <span class=""cb-feature-text"">API Access</span>
                                <span class=""cb-feature-icon cb-available""><i class=""bi bi-check-circle""></i></span>
                            </li>
                        </ul>
                    </div>";
        }
    }
}
