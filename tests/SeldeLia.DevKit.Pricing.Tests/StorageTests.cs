/*
 * Tests the pricing repositories against the MongoDB server that the collection fixture shares.
 * The tests cover a full round trip of plans and discounts, version checks on category updates,
 * uniqueness checks that leave out the record's own id, and plan and discount searches with
 * filters, paging and ordering. Each test takes a provider from the fixture, seeds records through
 * the Samples helpers, then queries the repositories directly.
 */
using Microsoft.Extensions.DependencyInjection;
using SeldeLia.DevKit.Contracts.Domain;
using SeldeLia.DevKit.Core.Helpers;
using SeldeLia.DevKit.Domain.Services;
using SeldeLia.DevKit.Pricing.Domain.Categories;
using SeldeLia.DevKit.Pricing.Domain.Discounts;
using SeldeLia.DevKit.Pricing.Domain.Plans;
using static SeldeLia.DevKit.Pricing.Tests.Samples;
using ApplicationException = SeldeLia.DevKit.Application.Exceptions.ApplicationException;

namespace SeldeLia.DevKit.Pricing.Tests;

/// <summary>
/// The module's repositories on the MongoDB stand-in.
/// </summary>
[Collection(MongoServerCollection.Name)]
public class StorageTests(MongoServerFixture fixture)
{
    [Fact]
    public async Task Plans_and_discounts_come_back_from_the_database_whole()
    {
        var provider = fixture.CreateProvider();
        var categoryId = await provider.CreateCategory(Category("Gold", "gold"));
        // The entity is built directly so that each field gets a value other than the default:
        // one-time price, attributes, yearly cycle, inactive status, grace of 7 days and level 3.
        // The asserts below expect these same values back.
        var plan = Domain.Plans.Plan.Create(provider.GetRequiredService<IPlanRepository>(), provider.GetRequiredService<IPlanCategoryRepository>(),
            provider.GetRequiredService<ICulture>(), "Pro", "pro", categoryId, "For teams", "<ul></ul>", 10.5m, 20.25m,
            BillingCycle.Yearly, "discount", PlanStatus.Inactive, new() { ["Credits"] = "5" }, 7, 3);
        // Plan.Create only builds the entity, and AddAsync is what stores it.
        await provider.GetRequiredService<IPlanRepository>().AddAsync(plan);
        var discountId = await provider.CreateDiscount(Discount("Spring", DiscountType.FixedAmount, 5));

        // Reads go through repositories from a second provider built from the first, so the values
        // come back through a separate set of services.
        var reader = fixture.CreateProvider(provider);
        var stored = (await reader.GetRequiredService<IPlanRepository>().GetByIdAsync(plan.Id))!;
        Assert.Equal((plan.SystemName, categoryId, BillingCycle.Yearly, PlanStatus.Inactive, 3, plan.Version),
            (stored.SystemName, stored.CategoryId, stored.BillingCycle, stored.Status, stored.Level, stored.Version));
        // Stored times must come back with UTC kind. The 1 ms tolerance allows for MongoDB dates,
        // which keep only milliseconds.
        Assert.Equal(DateTimeKind.Utc, stored.CreationTime.DateTime.Kind);
        Assert.Equal(plan.CreationTime.DateTime, stored.CreationTime.DateTime, TimeSpan.FromMilliseconds(1));
        // The plan has exactly one localization, which carries the display fields and the culture
        // en-US.
        var localized = Assert.Single(stored.Localizations);
        Assert.Equal(("Pro", "For teams", "<ul></ul>", 10.5m, 20.25m, "discount", 7, "en-US"),
            (localized.DisplayName, localized.Description, localized.Features, localized.OneTimePrice!.Value, localized.RecurringPrice!.Value,
             localized.DiscountId, localized.GracePeriodDays!.Value, localized.Culture));
        Assert.Equal("5", localized.Attributes["Credits"]);

        var discount = (await reader.GetRequiredService<IDiscountRepository>().GetByIdAsync(discountId))!;
        // SubsequentCycleValue is 5 because the Discount sample copies its value into both cycles.
        Assert.Equal((DiscountType.FixedAmount, 5m, DateTimeKind.Utc), (discount.Type, discount.SubsequentCycleValue, discount.EndDateTime.DateTime.Kind));
        // The discount input sets no dates, yet the stored record has a start before its end.
        Assert.True(discount.StartDateTime.DateTime < discount.EndDateTime.DateTime);
    }

    [Fact]
    public async Task An_update_from_a_stale_version_is_refused()
    {
        var provider = fixture.CreateProvider();
        var categories = provider.GetRequiredService<IPlanCategoryRepository>();
        var id = await provider.CreateCategory(Category("Gold", "gold"));
        var first = (await categories.GetByIdAsync(id))!;
        var second = (await categories.GetByIdAsync(id))!;

        // Both copies were loaded at the same version. Each expected version is taken before
        // Update, and the first save moves the stored version on.
        var firstVersion = first.Version;
        first.Update(categories, "Gold 2", "gold", PlanCategoryType.Subscription, SubscriptionType.General);
        await categories.ConcurrencySafeUpdateAsync(first, firstVersion);

        var secondVersion = second.Version;
        second.Update(categories, "Gold 3", "gold", PlanCategoryType.Subscription, SubscriptionType.General);
        // The second copy still expects the old version, so its save is refused with this message.
        var refused = await Assert.ThrowsAsync<ApplicationException>(() => categories.ConcurrencySafeUpdateAsync(second, secondVersion));
        Assert.Equal($"PlanCategory '{id}' was changed by another update; load it again and retry.", refused.Message);
        // The stored name is still the one from the first update, so the refused write changed
        // nothing.
        Assert.Equal("Gold 2", (await categories.GetByIdAsync(id))!.DisplayName);
    }

    [Fact]
    public async Task Uniqueness_rules_ignore_the_record_itself_and_levels_count_within_a_category()
    {
        var provider = fixture.CreateProvider();
        var gold = await provider.CreateCategory(Category("Gold", "gold"));
        var silver = await provider.CreateCategory(Category("Silver", "silver"));
        var planId = await provider.CreatePlan(Plan("pro", gold, level: 2));
        var discountId = await provider.CreateDiscount(Discount("Spring", DiscountType.Percentage, 10));

        var plans = provider.GetRequiredService<IPlanRepository>();
        // A name counts as unique when only the record with the given id holds it. "other" is no
        // record's id, so "pro" counts as taken.
        Assert.Equal((true, false), (plans.SystemNameIsUnique(planId, "pro"), plans.SystemNameIsUnique("other", "pro")));
        // Levels are checked within one category, so level 2 is taken in gold but free in silver.
        Assert.Equal((true, false, true), (plans.LevelIsUnique(planId, gold, 2), plans.LevelIsUnique("other", gold, 2), plans.LevelIsUnique("other", silver, 2)));
        var categories = provider.GetRequiredService<IPlanCategoryRepository>();
        Assert.Equal((true, false), (categories.SystemNameIsUnique(gold, "gold"), categories.SystemNameIsUnique(silver, "gold")));
        Assert.Equal((true, false), (categories.DisplayNameIsUnique(gold, "Gold"), categories.DisplayNameIsUnique(silver, "Gold")));
        var discounts = provider.GetRequiredService<IDiscountRepository>();
        Assert.Equal((true, false), (discounts.NameIsUnique(discountId, "Spring"), discounts.NameIsUnique("other", "Spring")));
    }

    [Fact]
    public async Task Plan_search_filters_pages_and_orders()
    {
        var provider = fixture.CreateProvider();
        var gold = await provider.CreateCategory(Category("Gold", "gold"));
        var silver = await provider.CreateCategory(Category("Silver", "silver"));
        var discountId = await provider.CreateDiscount(Discount("Spring", DiscountType.Percentage, 10));
        var alpha = await provider.CreatePlan(Plan("alpha", gold, level: 1, discountId: discountId));
        // The delays give alpha, beta and gamma clearly different creation times, which the date
        // filters and the ordering rely on.
        await Task.Delay(20);
        var yearly = Plan("beta", gold, level: 2, status: PlanStatus.Inactive);
        // The Plan helper always sets Monthly, so the yearly cycle is set on the input afterwards.
        yearly.BillingCycle = BillingCycle.Yearly;
        var beta = await provider.CreatePlan(yearly);
        await Task.Delay(20);
        var gamma = await provider.CreatePlan(Plan("gamma", silver, level: 1, discountId: discountId));
        // Beta's stored creation time serves as both the from bound and the to bound below.
        var betaCreated = (await provider.GetRequiredService<IPlanRepository>().GetByIdAsync(beta))!.CreationTime.DateTime;

        var plans = provider.GetRequiredService<IPlanRepository>();
        // Returns the count and the comma-joined ids of one page, so each filter is checked in a
        // single assert. Empty strings and nulls leave a filter off.
        async Task<(long, string)> Search(string term = "", string discount = "", string category = "", BillingCycle? cycle = null,
            PlanStatus? status = null, int page = 1, int size = 10, SortOrder order = SortOrder.Ascending, DateTime? from = null, DateTime? to = null) =>
            (await plans.CountAsync(term, discount, category, cycle, status, from, to),
             string.Join(",", (await plans.SearchAsync(term, discount, category, cycle, status, page, size, order, from, to)).Select(p => p.Id)));

        // "GAMMA PLAN" still finds the display name "gamma plan", so the term match ignores case.
        Assert.Equal((1, gamma), await Search(term: "GAMMA PLAN"));
        Assert.Equal((2, $"{alpha},{gamma}"), await Search(discount: discountId));
        Assert.Equal((2, $"{alpha},{beta}"), await Search(category: gold));
        Assert.Equal((1, beta), await Search(cycle: BillingCycle.Yearly));
        Assert.Equal((1, beta), await Search(status: PlanStatus.Inactive));
        // Both bounds include beta's own time: from gives beta and gamma, and to gives alpha and
        // beta.
        Assert.Equal((2, $"{beta},{gamma}"), await Search(from: betaCreated));
        Assert.Equal((2, $"{alpha},{beta}"), await Search(to: betaCreated));
        // The count ignores paging and stays at 3. Page 2 with size 2 holds only the third plan,
        // gamma.
        Assert.Equal((3, gamma), await Search(page: 2, size: 2));
        // In descending order the first page of two is gamma, then beta.
        Assert.Equal((3, $"{gamma},{beta}"), await Search(size: 2, order: SortOrder.Descending));

        var discounts = provider.GetRequiredService<IDiscountRepository>();
        var created = (await discounts.GetByIdAsync(discountId))!.CreationTime.DateTime;
        // A range whose from and to are both the creation time still finds the discount, so the
        // bounds include that exact time. Null for the type leaves that filter off.
        Assert.Equal(1, await discounts.CountAsync("", null, created, created));
        // Only a percentage discount exists, so filtering on FixedAmount returns nothing.
        Assert.Empty(await discounts.SearchAsync("", DiscountType.FixedAmount, 1, 10, SortOrder.Ascending, null, null));
    }
}
