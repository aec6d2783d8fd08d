/*
 * Tests the Pricing domain rules through the module's services, each test on a fresh provider and
 * database from the shared MongoDB fixture. They check that a broken rule surfaces as its
 * localized resource text, how a discount's state decides whether prices change, which fields a
 * plan's billing cycle and category type require, and how plan localizations are read per UI
 * culture with a fallback. The Samples helpers build the inputs, and the provider's Create helpers
 * store them and return the new ids.
 */
using System.Globalization;
using Microsoft.Extensions.DependencyInjection;
using SeldeLia.DevKit.Contracts.Domain;
using SeldeLia.DevKit.Domain.Exceptions;
using SeldeLia.DevKit.Pricing.Domain.Categories;
using SeldeLia.DevKit.Pricing.Domain.Discounts;
using SeldeLia.DevKit.Pricing.Domain.Plans;
using SeldeLia.DevKit.Pricing.Dtos;
using SeldeLia.DevKit.Pricing.Services.Plans;
using static SeldeLia.DevKit.Pricing.Tests.Samples;

namespace SeldeLia.DevKit.Pricing.Tests;

/// <summary>
/// The rules the jobs rest on: localized texts, discount states and prices, plan policies and localizations.
/// </summary>
[Collection(MongoServerCollection.Name)]
public class DomainRuleTests(MongoServerFixture fixture)
{
    [Fact]
    public void A_broken_rule_carries_its_localized_text()
    {
        // An empty display name breaks a rule, and the asserted message is the resource text for
        // its key; MessagePlaceholder.Localize only yields that text when the key is found and
        // otherwise returns the key itself.
        var broken = Assert.Throws<DomainException>(() => LocalizedPlan.Create("", null, "", 1, 1, null, 1, null, "en-US"));
        Assert.Equal("Display Name is required.", broken.Message);
    }

    [Fact]
    public async Task A_discount_changes_prices_only_while_it_is_active()
    {
        var provider = fixture.CreateProvider();
        var category = await provider.CreateCategory(Category("Gold", "gold"));
        var queued = Discount("Next week", DiscountType.Percentage, 50);
        // Starting a week ahead makes the discount Queued, so it must not touch the price yet; the
        // end a day after the start keeps the dates valid.
        queued.StartDateTime = DateTime.Now.AddDays(7);
        queued.EndDateTime = DateTime.Now.AddDays(8);
        var inactive = Discount("Paused", DiscountType.Percentage, 50);
        inactive.Status = DiscountStatus.Inactive;

        // Each call passes its own level because a category refuses two plans at the same level;
        // the one-time price is set to 0 so the one-time and first-order prices checked below
        // start from 0.
        async Task<GetPlanDto> PlanWith(CreateDiscountDto discount, int level)
        {
            var input = Plan($"plan{level}", category, level, recurringPrice: 40, discountId: await provider.CreateDiscount(discount));
            input.OneTimePrice = 0;
            return (await provider.GetRequiredService<IPlanService>().GetPlan(await provider.CreatePlan(input))).Value!;
        }

        var fixedAmount = await PlanWith(Discount("Five off", DiscountType.FixedAmount, 5), 1);
        // 40 minus the fixed 5 gives the recurring 35, the one-time price of 0 stays at 0 rather
        // than going to -5, and the first order is expected to cost 0.
        Assert.Equal((DiscountState.Active, 35m, 0m, 0m), (fixedAmount.DiscountState, fixedAmount.EffectiveRecurringPrice!.Value, fixedAmount.DiscountedOneTimePrice!.Value, fixedAmount.FirstOrderPrice));
        var moreThanThePrice = await PlanWith(Discount("Fifty off", DiscountType.FixedAmount, 50), 4);
        // A fixed 50 off a price of 40 would go below zero; the discounted price stops at 0.
        Assert.Equal(0m, moreThanThePrice.DiscountedRecurringPrice!.Value);
        var notYet = await PlanWith(queued, 2);
        // Queued and inactive discounts both leave the recurring price at its full 40.
        Assert.Equal((DiscountState.Queued, 40m), (notYet.DiscountState, notYet.EffectiveRecurringPrice!.Value));
        var paused = await PlanWith(inactive, 3);
        Assert.Equal((DiscountState.Inactive, 40m), (paused.DiscountState, paused.EffectiveRecurringPrice!.Value));
    }

    [Fact]
    public async Task Plan_policies_follow_the_billing_cycle_and_the_category_type()
    {
        var provider = fixture.CreateProvider();
        var plans = provider.GetRequiredService<IPlanService>();
        var gold = await provider.CreateCategory(Category("Gold", "gold"));
        var books = await provider.CreateCategory(Category("Books", "books", PlanCategoryType.Product));

        // The sample monthly plan only passes with a grace period, so clearing it fails with that
        // field's text in Message.
        var noGrace = Plan("monthly", gold);
        noGrace.GracePeriodDays = null;
        Assert.Equal("Grace Period Days is required.", (await plans.CreatePlan(noGrace)).Message);

        // A one-time plan needs no grace period but does need a one-time price.
        var oneTime = Plan("once", gold);
        (oneTime.BillingCycle, oneTime.GracePeriodDays) = (BillingCycle.OneTime, null);
        Assert.Equal("One Time Price is required.", (await plans.CreatePlan(oneTime)).Message);
        oneTime.OneTimePrice = 15;
        var once = (await plans.GetPlan(await provider.CreatePlan(oneTime))).Value!;
        // Once priced, the plan's first order costs the 15 and it has no recurring price.
        Assert.Equal((15m, null), (once.FirstOrderPrice, once.RecurringPrice));

        // A plan in a Product category needs a one-time price even with the sample's billing
        // cycle.
        Assert.Equal("One Time Price is required.", (await plans.CreatePlan(Plan("book", books))).Message);
        // Level 5 keeps clear of the level already taken by the one-time plan in this category, so
        // the missing system name is the single error in Errors.
        var noName = Plan("nameless", gold, level: 5);
        noName.SystemName = null!;
        Assert.Equal("System Name is required.", Assert.Single((await plans.CreatePlan(noName)).Errors));
    }

    [Fact]
    public async Task A_plan_is_read_in_the_current_culture_and_falls_back_to_the_default_one()
    {
        var provider = fixture.CreateProvider();
        var plans = provider.GetRequiredService<IPlanService>();
        var category = await provider.CreateCategory(Category("Gold", "gold"));
        var id = await provider.CreatePlan(Plan("pro", category));
        // The test changes the current UI culture; the finally puts the saved one back so later
        // tests are not read in French.
        var uiCulture = CultureInfo.CurrentUICulture;
        try
        {
            CultureInfo.CurrentUICulture = CultureInfo.GetCultureInfo("fr-FR");
            // No fr-FR localization exists yet, so the read falls back to the default culture's
            // text.
            Assert.Equal("pro plan", (await plans.GetPlan(id)).Value!.DisplayName);

            // Updating while fr-FR is current writes a French localization with its own recurring
            // price of 45.
            Assert.True((await plans.UpdatePlan(id, new UpdatePlanDto
            {
                SystemName = "pro", DisplayName = "Forfait pro", CategoryId = category, BillingCycle = BillingCycle.Monthly,
                RecurringPrice = 45, GracePeriodDays = 3, Level = 1
            })).IsSuccess);
            var french = (await plans.GetPlan(id)).Value!;
            Assert.Equal(("Forfait pro", 45m), (french.DisplayName, french.RecurringPrice!.Value));

            CultureInfo.CurrentUICulture = CultureInfo.GetCultureInfo("en-US");
            var english = (await plans.GetPlan(id)).Value!;
            // The en-US localization keeps its name and its price of 40, so prices are held per
            // localization.
            Assert.Equal(("pro plan", 40m), (english.DisplayName, english.RecurringPrice!.Value));
        }
        finally
        {
            CultureInfo.CurrentUICulture = uiCulture;
        }
    }
}
