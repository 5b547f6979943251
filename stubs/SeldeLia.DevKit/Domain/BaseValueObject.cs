// Stand-in for the SeldeLia DevKit framework: a value object that checks its own rules.
namespace SeldeLia.DevKit.Domain.ValueObjects;

public abstract record BaseValueObject
{
    protected abstract void CheckPolicies();
}
