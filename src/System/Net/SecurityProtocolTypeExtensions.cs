/*
 * Exposes three SecurityProtocolType values as constants; each equals the framework member of the
 * same name.
 */
using System.Net;

namespace System.Net
{
    public static class SecurityProtocolTypeExtensions
    {
        public const SecurityProtocolType Tls12 = SecurityProtocolType.Tls12;

        public const SecurityProtocolType Tls11 = SecurityProtocolType.Tls11;

        public const SecurityProtocolType SystemDefault = SecurityProtocolType.SystemDefault;
    }
}
