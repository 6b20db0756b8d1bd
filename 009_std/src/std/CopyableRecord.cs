/*
 * Copy assignment for CopyableRecord forwards both pointers unchanged to LanguageSupport.nd.
 */
namespace std
{
    internal struct CopyableRecord
    {
        public static unsafe void CopyAssign(CopyableRecord* t, CopyableRecord* @as)
        {
            LanguageSupport.nd(t, @as);
        }
    }
}
