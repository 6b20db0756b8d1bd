namespace std
{
    internal struct CopyableHandle
    {
        public static unsafe void CopyAssign(CopyableHandle* t, CopyableHandle* @as)
        {
            Module1.nc(t, @as);
        }
    }
}
