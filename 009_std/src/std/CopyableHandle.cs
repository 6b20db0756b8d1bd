/*
 * Copy assignment for CopyableHandle forwards both pointers unchanged to LanguageSupport.nc.
 */
namespace std
{
    internal struct CopyableHandle
    {
        public static unsafe void CopyAssign(CopyableHandle* t, CopyableHandle* @as)
        {
            LanguageSupport.nc(t, @as);
        }
    }
}
