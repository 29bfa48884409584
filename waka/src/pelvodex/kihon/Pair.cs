namespace pelvodex.kihon
{
    public class Pair<T1, T2>
    {
        /// <summary>
        /// Both members are set once and are read-only afterwards.
        /// </summary>
        public Pair(T1 one, T2 two)
        {
            One = one;
            Two = two;
        }
        public T1 One { get; }
        public T2 Two { get; }
    }
}
