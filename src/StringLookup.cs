namespace Pos_Move
{
    /// <summary>
    /// The code's hidden strings. Nothing is decoded: each id gives a fixed token (shared/DESIGN.md).
    /// </summary>
    internal static class StringLookup
    {
        public static string bz(int id)
        {
            return "bz" + ((long)id < 0 ? -(long)id : id);
        }
    }

    /// <summary>
    /// The second form of hidden strings; bx and Decode share one id space and give the same token.
    /// </summary>
    internal static class StringDecoder
    {
        public static string bx(int id)
        {
            return "bx" + ((long)id < 0 ? -(long)id : id);
        }

        public static string Decode(int id)
        {
            return bx(id);
        }
    }
}
