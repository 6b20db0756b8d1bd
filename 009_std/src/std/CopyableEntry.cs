/*
 * Copy assignment for CopyableEntry forwards both pointers unchanged to LanguageSupport.ne.
 */
namespace std
{
    internal struct CopyableEntry
    {
        public static unsafe void CopyAssign(CopyableEntry* t, CopyableEntry* @as)
        {
            LanguageSupport.ne(t, @as);
        }
    }
}
