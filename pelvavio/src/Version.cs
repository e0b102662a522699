namespace pelvavio
{
    /// <summary>
    /// The program's version text.
    /// </summary>
    public static class Version
    {
        public const string Number = "2.0.0";

        /// <summary>
        /// The version of the maker's product; no installer records one here, so it is the
        /// built-in number.
        /// </summary>
        public static string ToString(string maker, string product)
        {
            return Number;
        }
    }
}
