namespace EvvaVia
{
    /// <summary>
    /// The program's hidden string table. Its data is not part of this source, so every id stands
    /// for itself: the text is "s" followed by the id.
    /// </summary>
    public static class Strings
    {
        public static string hefbG21ElZ(int id)
        {
            return "s" + id;
        }
    }
}
