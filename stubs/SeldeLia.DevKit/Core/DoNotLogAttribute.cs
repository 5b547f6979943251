// Stand-in for the SeldeLia DevKit framework: marks requests and fields that must not be logged.
namespace SeldeLia.DevKit.Core.Attributes;

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Property)]
public class DoNotLogAttribute : Attribute
{
}
