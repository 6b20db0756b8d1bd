namespace std
{
    internal struct CopyableRecord
    {
        public static unsafe void CopyAssign(CopyableRecord* t, CopyableRecord* @as)
        {
            Module1.nd(t, @as);
        }
    }
}
