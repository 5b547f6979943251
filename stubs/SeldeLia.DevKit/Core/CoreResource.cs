// Stand-in for the SeldeLia DevKit framework: the shared messages, {0} and {1} standing for their placeholders.
namespace SeldeLia.DevKit.Core.Resources;

public static class CoreResource
{
    public static string Required => "{0} is required.";
    public static string Invalid => "{0} is invalid.";
    public static string Not_Found => "{0} was not found.";
    public static string Min_Range_Error => "{0} must be at least {1}.";
    public static string Max_Range_Error => "{0} must be at most {1}.";
    public static string Port_Is_Invalid => "The port must be between 1 and 65535.";
}
