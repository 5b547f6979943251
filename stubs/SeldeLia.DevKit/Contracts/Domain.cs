// Stand-in for the SeldeLia DevKit framework: the providers that modules share.
namespace SeldeLia.DevKit.Contracts.Domain;

public enum EmailProvider
{
    SelfHosted,
    SendGrid,
    Mailgun
}

public enum SmsProvider
{
    Twilio
}
