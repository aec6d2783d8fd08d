/*
 * Kind of plan, used in plan contracts and list items across modules.
 */
namespace SeldeLia.DevKit.Contracts.Domain;

public enum PlanType
{
    General = 0,
    License = 1,
    Product = 2
}
