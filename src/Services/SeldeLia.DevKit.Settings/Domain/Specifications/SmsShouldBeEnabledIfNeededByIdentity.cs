using SeldeLia.DevKit.Domain.Specifications;
using SeldeLia.DevKit.Settings.Domain.SettingAggregate;

namespace SeldeLia.DevKit.Settings.Domain;

internal class SmsShouldBeEnabledIfNeededByIdentity : ISpecification<Setting>
{
    public bool IsSatisfiedBy(Setting setting) {
        // If any of the features that need SMS are enabled, the notification must also be active.
        return !setting.Identity.EnableMobileConfirmation || setting.Sms.Enabled;
    }
}
