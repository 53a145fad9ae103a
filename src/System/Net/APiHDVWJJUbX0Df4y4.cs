using System.Net;
using System.Security.Authentication;

namespace System.Net
{
    /// <summary>
    /// Constants for the TLS versions, so code can name them through this class; each value is the
    /// framework's own enum member.
    /// </summary>
    public static class SecurityProtocolTypeExtensions
    {
        public const SecurityProtocolType Tls12 = SecurityProtocolType.Tls12;

        public const SecurityProtocolType Tls11 = SecurityProtocolType.Tls11;

        public const SecurityProtocolType SystemDefault = SecurityProtocolType.SystemDefault;
    }
}
namespace System.Security.Authentication
{
    public static class SslProtocolsExtensions
    {
        public const SslProtocols Tls12 = SslProtocols.Tls12;

        public const SslProtocols Tls11 = SslProtocols.Tls11;
    }
}
namespace EvvaVia
{
    public enum ContentDisposition_enum
    {
        Attachment,
        Inline,
        /// <summary>
        /// The numbers are pinned, so values 2 through 29 are unused and stored or compared numbers
        /// stay fixed if members are added.
        /// </summary>
        NotSpecified = 30,
        Unknown = 40
    }
    public enum AuthType
    {
        Plain,
        APOP,
        LOGIN,
        CRAM_MD5,
        DIGEST_MD5
    }
}
namespace Support
{
    internal class Startup
    {
        /// <summary>
        /// Empty on purpose: callers can invoke it at startup, and it does nothing.
        /// </summary>
        internal static void Initialize()
        {
        }
    }
}
