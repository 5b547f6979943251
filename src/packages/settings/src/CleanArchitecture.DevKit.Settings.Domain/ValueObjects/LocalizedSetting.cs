/*
 * Bundles one culture's identity, email, SMS, payment and chat-bot settings into a single value
 * that cannot be changed from outside. The private constructor assigns every part and then runs
 * CheckPolicies, so an instance built through Create never has a blank culture; as a record it
 * compares by the values of its properties.
 */
using SeldeLia.DevKit.Domain.ValueObjects;
using SeldeLia.DevKit.Settings.Domain.ValueObjects;
using SeldeLia.DevKit.Settings.Domain.ValueObjects.Email;
using SeldeLia.DevKit.Settings.Domain.ValueObjects.Payment;
using SeldeLia.DevKit.Settings.Domain.ValueObjects.Sms;
using SeldeLia.DevKit.Core.Extensions;

namespace SeldeLia.DevKit.Settings.Domain;

public record LocalizedSetting : BaseValueObject
{
  private LocalizedSetting(
    IdentitySetting identity, 
    EmailSetting email, 
    SmsSetting sms,
    PaymentSetting payment,
    AIChatBotSetting aiChatBot,
    string culture) : base()
  {
   Identity    = identity;
   Email       = email;
   Sms         = sms;
   Payment     = payment;
   AIChatBot   = aiChatBot;
   Culture     = culture;
   // Must run after the assignments because CheckPolicies reads Culture; called any earlier, it
   // would see null and always throw.
   CheckPolicies();
  }

  public IdentitySetting Identity { get; private set; }
  public EmailSetting Email { get; private set; }
  public SmsSetting Sms { get; private set; }
  public PaymentSetting Payment { get; private set; }
  public AIChatBotSetting AIChatBot { get; private set; }
  public string Culture { get; private set; }

  public static LocalizedSetting Create(
    IdentitySetting identity, 
    EmailSetting email, 
    SmsSetting sms,
    PaymentSetting payment,
    AIChatBotSetting aiChatBot,
    string culture)
    => new (identity, email, sms, payment, aiChatBot, culture);
  
  /// <summary>
  /// Only Culture is checked: null, empty or whitespace-only values throw CultureIsRequired, while
  /// the five setting parts are not checked by this method.
  /// </summary>
  protected override void CheckPolicies()
  {
    if (Culture.IsNullOrEmptyOrWhiteSpace())
    {
      throw SettingExceptions.CultureIsRequired();
    }
  }

}
