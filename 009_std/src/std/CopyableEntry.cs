namespace std
{
    internal struct CopyableEntry
    {
        public static unsafe void CopyAssign(CopyableEntry* t, CopyableEntry* @as)
        {
            Module1.ne(t, @as);
        }
    }
}
