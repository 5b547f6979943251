// Stand-in for the SeldeLia DevKit framework: string extensions.
namespace SeldeLia.DevKit.Core.Extensions;

public static class StringExtensions
{
    public static bool IsNullOrEmptyOrWhiteSpace(this string value) => string.IsNullOrWhiteSpace(value);
}
