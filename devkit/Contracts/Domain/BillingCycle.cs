/*
 * How often a plan is charged: once, monthly or yearly.
 */
namespace SeldeLia.DevKit.Contracts.Domain;

public enum BillingCycle
{
    OneTime = 0,
    Monthly = 1,
    Yearly = 2
}
