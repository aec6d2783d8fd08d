/*
 * Base of value-object records; each subtype supplies its own CheckPolicies.
 */
namespace SeldeLia.DevKit.Domain.ValueObjects;

public abstract record BaseValueObject
{
    protected abstract void CheckPolicies();
}
