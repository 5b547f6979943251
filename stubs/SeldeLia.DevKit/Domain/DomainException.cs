// Stand-in for the SeldeLia DevKit framework: a broken domain rule, its message built from a resource.
using SeldeLia.DevKit.Core.Exceptions;

namespace SeldeLia.DevKit.Domain.Exceptions;

public class DomainException(string key, Type resourceType, IEnumerable<MessagePlaceholder> placeholders)
    : Exception(MessagePlaceholder.Format(key, resourceType, placeholders));
