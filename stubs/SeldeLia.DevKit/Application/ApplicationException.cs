// Stand-in for the SeldeLia DevKit framework: an application error, its message built from a resource.
using SeldeLia.DevKit.Core.Exceptions;

namespace SeldeLia.DevKit.Application.Exceptions;

public class ApplicationException(string key, Type resourceType)
    : Exception(MessagePlaceholder.Format(key, resourceType, null));
