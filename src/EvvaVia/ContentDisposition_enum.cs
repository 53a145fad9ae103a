/*
 * Attachment is 0 and Inline is 1; NotSpecified and Unknown are pinned to 30 and 40.
 */
namespace EvvaVia
{
    public enum ContentDisposition_enum
    {
        Attachment,
        Inline,
        NotSpecified = 30,
        Unknown = 40
    }
}
