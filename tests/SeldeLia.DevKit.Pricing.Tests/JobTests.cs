/*
 * Runs each Pricing job end to end through the module's services, each test on a fresh database
 * from the shared MongoDB fixture: module start and seeding, creating, reading, updating and
 * searching categories, discounts and plans, listing active plans, and the accessor services other
 * modules call. Paid orders come from OrderAccessorService, so a test makes orders count by
 * building a second provider on the same database with (plan id, discount id) pairs. Failures are
 * checked through the Message or Errors of the returned Result, not through exceptions.
 */
using Microsoft.Extensions.DependencyInjection;
using MongoDB.Driver;
using SeldeLia.DevKit.Contracts.Domain;
using SeldeLia.DevKit.Contracts.Services;
using SeldeLia.DevKit.Core.Helpers;
using SeldeLia.DevKit.Pricing.Domain.Categories;
using SeldeLia.DevKit.Pricing.Domain.Discounts;
using SeldeLia.DevKit.Pricing.Domain.Plans;
using SeldeLia.DevKit.Pricing.Dtos;
using SeldeLia.DevKit.Pricing.Infrastructure;
using SeldeLia.DevKit.Pricing.Services.Categories;
using SeldeLia.DevKit.Pricing.Services.Discounts;
using SeldeLia.DevKit.Pricing.Services.Plans;
using static SeldeLia.DevKit.Pricing.Tests.Samples;

namespace SeldeLia.DevKit.Pricing.Tests;

/// <summary>
/// The module's jobs, through its services as the program joins them.
/// </summary>
[Collection(MongoServerCollection.Name)]
public class JobTests(MongoServerFixture fixture)
{
    [Fact]
    public async Task Module_start_is_refused_without_a_licence_and_seeds_the_samples_once_behind_it()
    {
        // A bare collection run through AddPricingModule gets no plan service, since
        // LicenseValidatorService refuses every module.
        var services = new ServiceCollection();
        services.AddPricingModule();
        Assert.DoesNotContain(services, s => s.ServiceType == typeof(IPlanService));

        var provider = fixture.CreateProvider();
        // Starting the module twice must seed the samples only once, leaving one category and one
        // discount after both calls.
        provider.UsePricingModule(true);
        provider.UsePricingModule(true);

        var dbContext = provider.GetRequiredService<PricingDbContext>();
        Assert.Equal(1, dbContext.PlanCategories.CountDocuments(FilterDefinition<PlanCategory>.Empty));
        Assert.Equal(1, dbContext.Discounts.CountDocuments(FilterDefinition<Discount>.Empty));
        // The seeded plans of sample_category come back active and in the order Basic, Business,
        // Enterprise.
        var plans = (await provider.GetRequiredService<IPlanService>().GetActivePlans("sample_category")).Value!.ToList();
        Assert.Equal(["Basic Plan", "Business Plan", "Enterprise Plan"], plans.Select(p => p.DisplayName));
        Assert.Equal((9m, 0m), (plans[0].DiscountedRecurringPrice!.Value, plans[0].FirstOrderPrice));
        Assert.Equal(54m, plans[1].FirstOrderPrice);
    }

    [Fact]
    public async Task Plan_categories_are_created_read_updated_and_listed()
    {
        var categories = fixture.CreateProvider().GetRequiredService<IPlanCategoryService>();

        // CreateCategory answers with a CommandResult whose Id is the new record's id.
        var id = (await categories.CreateCategory(Category("Gold", "gold"))).Value!.Id!;
        Assert.Equal("gold", (await categories.GetCategory(id)).Value!.SystemName);

        // The update also renames the system name, so the lookup by products must find the same
        // record.
        Assert.True((await categories.UpdateCategory(id, new UpdatePlanCategoryDto
        {
            DisplayName = "Products", SystemName = "products", CategoryType = PlanCategoryType.Product
        })).IsSuccess);
        var updated = (await categories.GetCategoryBySystemName("products")).Value!;
        Assert.Equal((id, "Products", PlanCategoryType.Product), (updated.Id, updated.DisplayName, updated.CategoryType));
        // The provider's database is new, so the one updated category makes up the whole list.
        Assert.Equal(id, Assert.Single((await categories.GetCategories()).Value!).Id);

        var emptyName = await categories.CreateCategory(Category("", "silver"));
        Assert.False(emptyName.IsSuccess);
        // An empty display name fails with exactly one error, that field's required text.
        Assert.Equal("Display Name is required.", Assert.Single(emptyName.Errors));
        // products has been taken since the update above, so a second category using it is
        // refused.
        Assert.Equal("System Name already exists.", (await categories.CreateCategory(Category("Other", "products"))).Message);
        Assert.Equal("System name must contain only letters, digits and underscores.",
            (await categories.CreateCategory(Category("Spaced", "has space"))).Message);
        // A missing system name comes back as a failed result whose message quotes the name.
        Assert.Equal("Plan Category 'missing' was not found.", (await categories.GetCategoryBySystemName("missing")).Message);
    }

    [Fact]
    public async Task Discounts_are_created_read_updated_searched_and_named()
    {
        var provider = fixture.CreateProvider();
        var discounts = provider.GetRequiredService<IDiscountService>();
        var id = await provider.CreateDiscount(Discount("Spring", DiscountType.Percentage, 20));
        // The short wait sets Spring and Summer apart in time before the ascending page check
        // below.
        await Task.Delay(20);
        await provider.CreateDiscount(Discount("Summer", DiscountType.FixedAmount, 5));
        var planId = await provider.CreatePlan(Plan("pro", await provider.CreateCategory(Category("Gold", "gold")), discountId: id));

        // A second provider on the same database knows three paid orders, two on this discount and
        // one with none, giving OrdersCount 2; the one plan that uses the discount gives
        // PlansCount 1.
        var withOrders = fixture.CreateProvider(provider, (planId, id), (planId, id), (planId, null));
        var discount = (await withOrders.GetRequiredService<IDiscountService>().GetDiscount(id)).Value!;
        Assert.Equal((DiscountState.Active, 2L, 1L), (discount.State, discount.OrdersCount, discount.PlansCount));

        // The sample only supplies the fields; the update sets both cycle values to 25.
        var update = Discount("Spring Sale", DiscountType.Percentage, 25);
        Assert.True((await discounts.UpdateDiscount(id, new UpdateDiscountDto
        {
            Name = update.Name, Type = update.Type, FirstCycleValue = 25, SubsequentCycleValue = 25,
            StartDateTime = update.StartDateTime, EndDateTime = update.EndDateTime
        })).IsSuccess);
        var updated = (await discounts.GetDiscount(id)).Value!;
        Assert.Equal(("Spring Sale", 25m), (updated.Name, updated.FirstCycleValue));

        // The lowercase term sale still finds Spring Sale, and the Percentage filter leaves Summer
        // out, so one record matches.
        var found = (await discounts.SearchDiscounts(new SearchDiscountsInputDto { Term = "sale", Type = DiscountType.Percentage })).Value!;
        Assert.Equal((1L, id), (found.TotalRecords, Assert.Single(found.Items).Id));
        // With one record per page, page 2 in ascending order holds Summer, while TotalRecords
        // still counts both matches.
        var page = (await discounts.SearchDiscounts(new SearchDiscountsInputDto { RecordsPerPage = 1, PageNumber = 2, SortOrder = SortOrder.Ascending })).Value!;
        Assert.Equal((2L, "Summer"), (page.TotalRecords, Assert.Single(page.Items).Name));
        // The names are sorted before comparing so the check does not rest on the order they come
        // back in.
        Assert.Equal(["Spring Sale", "Summer"], (await discounts.GetAllDiscountNames()).Value!.Values.Order());

        var past = Discount("Past", DiscountType.Percentage, 10);
        // An end date one minute in the past is refused.
        past.EndDateTime = DateTime.Now.AddMinutes(-1);
        Assert.Equal("The discount's end date must be after its start date and in the future.", (await discounts.CreateDiscount(past)).Message);
        Assert.Equal("First Cycle Value must be at most 100.", (await discounts.CreateDiscount(Discount("Big", DiscountType.Percentage, 101))).Message);
        // Names must be unique whatever the discount type, so a second Summer is refused.
        Assert.Equal("Name already exists.", (await discounts.CreateDiscount(Discount("Summer", DiscountType.Percentage, 1))).Message);
    }

    [Fact]
    public async Task Plans_are_created_read_with_their_prices_updated_and_searched()
    {
        var provider = fixture.CreateProvider();
        var plans = provider.GetRequiredService<IPlanService>();
        var discountId = await provider.CreateDiscount(Discount("Launch", DiscountType.Percentage, 50));
        var categoryId = await provider.CreateCategory(Category("Gold", "gold"));

        var input = Plan("pro", categoryId, discountId: discountId);
        var id = (await plans.CreatePlan(input)).Value!.Id!;

        // This provider knows one paid order for the plan, so OrdersCount is 1.
        var plan = (await fixture.CreateProvider(provider, (id, discountId)).GetRequiredService<IPlanService>().GetPlan(id)).Value!;
        Assert.Equal(("Gold", "gold", PlanType.General, 1L), (plan.CategoryDisplayName, plan.CategorySystemName, plan.Type, plan.OrdersCount));
        // Half of the recurring 40 is 20, both as the discounted and the effective price, and the
        // first order is expected to cost the same 20.
        Assert.Equal((40m, 20m, 20m, 20m), (plan.RecurringPrice!.Value, plan.DiscountedRecurringPrice!.Value, plan.EffectiveRecurringPrice!.Value, plan.FirstOrderPrice));
        Assert.Equal(DiscountState.Active, plan.DiscountState);
        Assert.Equal(id, (await plans.GetPlanBySystemName("pro")).Value!.Id);

        Assert.True((await plans.UpdatePlan(id, new UpdatePlanDto
        {
            SystemName = "pro", DisplayName = "Pro", CategoryId = categoryId, BillingCycle = BillingCycle.Monthly, OneTimePrice = 10,
            RecurringPrice = 30, GracePeriodDays = 3, DiscountId = discountId, Level = 1
        })).IsSuccess);
        plan = (await plans.GetPlan(id)).Value!;
        // After the update, 50% off a one-time 10 and a recurring 30 gives 5 and 15, and the first
        // order now costs the discounted one-time 5.
        Assert.Equal(("Pro", 5m, 15m, 5m), (plan.DisplayName, plan.EffectiveOneTimePrice!.Value, plan.EffectiveRecurringPrice!.Value, plan.FirstOrderPrice));

        var found = (await plans.SearchPlans(new SearchPlansInputDto { Term = "pro", CategoryId = categoryId })).Value!;
        // Searching by term within the category finds only this plan.
        Assert.Equal((1L, id), (found.TotalRecords, Assert.Single(found.Items).Id));

        Assert.Equal("Plan Category 'nowhere' was not found.", (await plans.CreatePlan(Plan("lost", "nowhere"))).Message);
        // Level 2 avoids a clash with pro, so the negative price is the error reported.
        Assert.Equal("Recurring Price must be at least 0.", (await plans.CreatePlan(Plan("cheap", categoryId, level: 2, recurringPrice: -1))).Message);
        // twin takes the sample's default level, the same as pro's, so it is refused.
        Assert.Equal("A plan with the same level already exists in this category.", (await plans.CreatePlan(Plan("twin", categoryId))).Message);
        Assert.Equal("Plan 'nothing' was not found.", (await plans.GetPlan("nothing")).Message);
    }

    [Fact]
    public async Task Active_plans_of_a_category_come_in_level_order()
    {
        var provider = fixture.CreateProvider();
        var gold = await provider.CreateCategory(Category("Gold", "gold"));
        // Created out of level order; the inactive level 0 plan and the plan in another category
        // must not show up in gold's list.
        await provider.CreatePlan(Plan("top", gold, level: 2));
        await provider.CreatePlan(Plan("hidden", gold, level: 0, status: PlanStatus.Inactive));
        await provider.CreatePlan(Plan("base", gold, level: 1));
        await provider.CreatePlan(Plan("elsewhere", await provider.CreateCategory(Category("Silver", "silver")), level: 1));

        var plans = provider.GetRequiredService<IPlanService>();
        // Only active plans, by ascending level: base at 1 before top at 2.
        Assert.Equal(["base", "top"], (await plans.GetActivePlans("gold")).Value!.Select(p => p.SystemName));
        // An empty category name lists the active plans of every category: base, top and
        // elsewhere.
        Assert.Equal(3, (await plans.GetActivePlans("")).Value!.Count());
        Assert.Equal("Plan Category 'bronze' was not found.", (await plans.GetActivePlans("bronze")).Message);
    }

    [Fact]
    public async Task Other_modules_look_plans_up()
    {
        var provider = fixture.CreateProvider();
        var subscriptionPlan = await provider.CreatePlan(Plan("monthly", await provider.CreateCategory(Category("Gold", "gold"))));
        var productInput = Plan("ebook", await provider.CreateCategory(Category("Books", "books", PlanCategoryType.Product)));
        (productInput.BillingCycle, productInput.OneTimePrice) = (BillingCycle.OneTime, 12);
        var productPlan = await provider.CreatePlan(productInput);
        var accessor = provider.GetRequiredService<IPlanAccessorService>();

        var subscription = (await accessor.GetPlanById(subscriptionPlan)).Value!;
        // The Gold plan counts as a subscription, and its first order costs its recurring 40.
        Assert.Equal((true, false, 40m), (subscription.IsSubscriptionPlan, subscription.IsProductPlan, subscription.FirstOrderPrice));
        var product = (await accessor.GetPlanById(productPlan)).Value!;
        // The product plan reports type Product, a first order price of its one-time 12 and no
        // recurring price.
        Assert.Equal((false, true, PlanType.Product, 12m, null), (product.IsSubscriptionPlan, product.IsProductPlan, product.Type, product.FirstOrderPrice, product.RecurringPrice));
        // An unknown id gives a failed Result, while the name lookups below answer null.
        Assert.False((await accessor.GetPlanById("missing")).IsSuccess);

        Assert.Equal(("ebook plan", "ebook"), (await accessor.GetPlanDisplayNameById(productPlan), await accessor.GetPlanSystemNameById(productPlan)));
        Assert.Equal(subscriptionPlan, await accessor.GetPlanIdBySystemName("monthly"));
        Assert.Null(await accessor.GetPlanDisplayNameById("missing"));
        // Items are ordered by type so the comparison does not rest on storage order.
        Assert.Equal([(subscriptionPlan, PlanType.General), (productPlan, PlanType.Product)],
            (await accessor.GetPlanListItems()).Select(p => (p.Id, p.Type)).OrderBy(p => p.Type));
    }

    [Fact]
    public async Task Other_modules_look_categories_and_discounts_up()
    {
        var provider = fixture.CreateProvider();
        var gold = await provider.CreateCategory(Category("Gold", "gold"));
        // Licenses is a subscription category of type License, so it is listed among the
        // subscription categories and is the only license one.
        var licenses = await provider.CreateCategory(Category("Licenses", "licenses", subscriptionType: SubscriptionType.License));
        var books = await provider.CreateCategory(Category("Books", "books", PlanCategoryType.Product));
        var discount = await provider.CreateDiscount(Discount("Launch", DiscountType.FixedAmount, 5));
        var categories = provider.GetRequiredService<IPlanCategoryAccessorService>();

        Assert.Equal(new[] { gold, licenses }.Order(), (await categories.GetSubscriptionCategories()).Select(c => c.Id).Order());
        Assert.Equal("licenses", Assert.Single(await categories.GetLicenseSubscriptionCategories()).SystemName);
        Assert.Equal("Books", Assert.Single(await categories.GetProductCategories()).DisplayName);
        // A missing category's display name is an empty string, whereas a missing discount's name
        // below is null.
        Assert.Equal(("Books", "books", ""), (await categories.GetCategoryDisplayName(books), await categories.GetCategorySystemName(books), await categories.GetCategoryDisplayName("missing")));

        var discounts = provider.GetRequiredService<IDiscountAccessorService>();
        Assert.Equal(("Launch", null), (await discounts.GetDiscountNameById(discount), await discounts.GetDiscountNameById("missing")));
    }
}
