/*
 * Lists the sign-in mechanisms a mail connection can name.
 */
namespace EvvaVia
{
    public enum AuthType
    {
        Plain,
        APOP,
        LOGIN,
        CRAM_MD5,
        DIGEST_MD5
    }
}
