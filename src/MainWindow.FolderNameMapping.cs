/*
 * Translates a mailbox folder name between nine standard folder names and the names used by
 * whichever of eight variants the selectedMode field picks. MapFolderName makes two passes over
 * the active variant. The first pass turns a name ending in one of the variant's names into the
 * matching standard name. The second pass looks at that possibly rewritten name and returns the
 * variant's name for the standard folder it ends with. The caller gets the standard name back
 * through the ref parameter and the variant name as the return value. Every name comes from
 * EncodedStrings.Get by numeric key.
 */
using System.Windows.Forms;

namespace MBOXConverterWizard
{
    public partial class MainWindow : Form
    {
        /// <summary>
        /// Only selectedMode values 1 to 8 enter a branch; any other value skips them all, returns
        /// the empty string and leaves folderName untouched. folderName must not be null, because
        /// each active branch calls EndsWith on it directly. Because the parameter is ref, a
        /// rewrite in the first pass replaces the caller's whole string. Any parent path in front
        /// of the matched ending is dropped.
        /// </summary>
        private string MapFolderName(ref string folderName)
        {
            // Stays empty when the second pass finds no standard ending, and that empty value is
            // how callers learn that a folder is unmapped.
            string result = string.Empty;
            // The mode 1 block sets the pattern that modes 2 to 8 repeat. Only the variant keys
            // change between blocks, and all blocks share the standard keys 22106, 21113, 22133,
            // 22146, 22159, 22197, 22180, 22225, 22214 and the extra 22236, always in the same
            // slot order.
            if (this.selectedMode == 1)
            {
                // First pass: folderName is tested case-sensitively against the variant's nine
                // names, and the first hit wins. If one variant name ends with another, the
                // earlier test decides. String.EndsWith(string) compares using the current
                // culture.
                if (folderName.EndsWith(EncodedStrings.Get(23108)))
                {
                    // The whole value is replaced, not just its ending. For example, a parent path
                    // followed by the 23108 name comes back as exactly the 22106 name, with no
                    // path.
                    folderName = EncodedStrings.Get(22106);
                }
                else if (folderName.EndsWith(EncodedStrings.Get(23143)))
                {
                    folderName = EncodedStrings.Get(21113);
                }
                else if (folderName.EndsWith(EncodedStrings.Get(23164)))
                {
                    folderName = EncodedStrings.Get(22133);
                }
                else if (folderName.EndsWith(EncodedStrings.Get(23187)))
                {
                    folderName = EncodedStrings.Get(22146);
                }
                else if (folderName.EndsWith(EncodedStrings.Get(23206)))
                {
                    folderName = EncodedStrings.Get(22159);
                }
                else if (folderName.EndsWith(EncodedStrings.Get(23250)))
                {
                    // Here the sixth and seventh tests run as 23250 then 23237, and the second
                    // pass also checks 22197 before 22180. Each key still pairs with the same
                    // standard name in both directions: 23250 with 22197 and 23237 with 22180.
                    folderName = EncodedStrings.Get(22197);
                }
                else if (folderName.EndsWith(EncodedStrings.Get(23237)))
                {
                    folderName = EncodedStrings.Get(22180);
                }
                else if (folderName.EndsWith(EncodedStrings.Get(24108)))
                {
                    folderName = EncodedStrings.Get(22225);
                }
                else if (folderName.EndsWith(EncodedStrings.Get(24119)))
                {
                    // If none of the nine tests match, folderName keeps exactly what the caller
                    // passed, prefix and case included.
                    folderName = EncodedStrings.Get(22214);
                }
                // The second pass always runs, whether or not the first pass rewrote anything.
                // Only folderName is lowered, using the current culture, so a folder name in any
                // case matches a standard key only if the key string is already lower case. Trace:
                // a name ending with the 23108 name became the 22106 name above. That name matches
                // here, so the method returns the 23108 name and the caller now holds the 22106
                // name.
                if (folderName.ToLower().EndsWith(EncodedStrings.Get(22106)))
                {
                    // A folder already named in standard form skips the first pass and keeps its
                    // full path in folderName, but it still gets the variant's name returned here.
                    result = EncodedStrings.Get(23108);
                }
                else if (folderName.ToLower().EndsWith(EncodedStrings.Get(21113)))
                {
                    result = EncodedStrings.Get(23143);
                }
                else if (folderName.ToLower().EndsWith(EncodedStrings.Get(22133)))
                {
                    result = EncodedStrings.Get(23164);
                }
                else if (folderName.ToLower().EndsWith(EncodedStrings.Get(22146)))
                {
                    result = EncodedStrings.Get(23187);
                }
                else if (folderName.ToLower().EndsWith(EncodedStrings.Get(22159)) || folderName.ToLower().EndsWith(EncodedStrings.Get(22236)))
                {
                    // This fifth slot also accepts an ending of the 22236 name, which the first
                    // pass never produces. Such a folder gets the 23206 name returned, and
                    // folderName keeps its original value.
                    result = EncodedStrings.Get(23206);
                }
                else if (folderName.ToLower().EndsWith(EncodedStrings.Get(22197)))
                {
                    result = EncodedStrings.Get(23250);
                }
                else if (folderName.ToLower().EndsWith(EncodedStrings.Get(22180)))
                {
                    result = EncodedStrings.Get(23237);
                }
                else if (folderName.ToLower().EndsWith(EncodedStrings.Get(22225)))
                {
                    result = EncodedStrings.Get(24108);
                }
                else if (folderName.ToLower().EndsWith(EncodedStrings.Get(22214)))
                {
                    // This is the last standard test. If nothing matched, result keeps the empty
                    // string it started with.
                    result = EncodedStrings.Get(24119);
                }
            }
            else if (this.selectedMode == 2)
            {
                // Mode 2 pairs its keys 23281, 23318, 23355, 23382, 24136, 8348, 23403, 24169 and
                // 24182 with the nine standard names, in the same slot order as mode 1.
                if (folderName.EndsWith(EncodedStrings.Get(23281)))
                {
                    folderName = EncodedStrings.Get(22106);
                }
                else if (folderName.EndsWith(EncodedStrings.Get(23318)))
                {
                    folderName = EncodedStrings.Get(21113);
                }
                else if (folderName.EndsWith(EncodedStrings.Get(23355)))
                {
                    folderName = EncodedStrings.Get(22133);
                }
                else if (folderName.EndsWith(EncodedStrings.Get(23382)))
                {
                    folderName = EncodedStrings.Get(22146);
                }
                else if (folderName.EndsWith(EncodedStrings.Get(24136)))
                {
                    folderName = EncodedStrings.Get(22159);
                }
                else if (folderName.EndsWith(EncodedStrings.Get(8348)))
                {
                    // Key 8348 fills the sixth slot. The second pass returns that same key for
                    // 22197, so the pairing holds both ways.
                    folderName = EncodedStrings.Get(22197);
                }
                else if (folderName.EndsWith(EncodedStrings.Get(23403)))
                {
                    folderName = EncodedStrings.Get(22180);
                }
                else if (folderName.EndsWith(EncodedStrings.Get(24169)))
                {
                    folderName = EncodedStrings.Get(22225);
                }
                else if (folderName.EndsWith(EncodedStrings.Get(24182)))
                {
                    // Ninth slot; with no match, folderName passes through unchanged into the
                    // second pass.
                    folderName = EncodedStrings.Get(22214);
                }
                // The name returned for each standard slot is the key the first pass tested for
                // that slot. A mode 2 name therefore comes back unchanged as the return value
                // while folderName holds its standard form.
                if (folderName.ToLower().EndsWith(EncodedStrings.Get(22106)))
                {
                    result = EncodedStrings.Get(23281);
                }
                else if (folderName.ToLower().EndsWith(EncodedStrings.Get(21113)))
                {
                    result = EncodedStrings.Get(23318);
                }
                else if (folderName.ToLower().EndsWith(EncodedStrings.Get(22133)))
                {
                    result = EncodedStrings.Get(23355);
                }
                else if (folderName.ToLower().EndsWith(EncodedStrings.Get(22146)))
                {
                    result = EncodedStrings.Get(23382);
                }
                else if (folderName.ToLower().EndsWith(EncodedStrings.Get(22159)) || folderName.ToLower().EndsWith(EncodedStrings.Get(22236)))
                {
                    // An ending of either 22159 or 22236 yields the fifth mode 2 name, 24136.
                    result = EncodedStrings.Get(24136);
                }
                else if (folderName.ToLower().EndsWith(EncodedStrings.Get(22197)))
                {
                    result = EncodedStrings.Get(8348);
                }
                else if (folderName.ToLower().EndsWith(EncodedStrings.Get(22180)))
                {
                    result = EncodedStrings.Get(23403);
                }
                else if (folderName.ToLower().EndsWith(EncodedStrings.Get(22225)))
                {
                    result = EncodedStrings.Get(24169);
                }
                else if (folderName.ToLower().EndsWith(EncodedStrings.Get(22214)))
                {
                    // With no standard ending found, the mode 2 branch leaves result empty.
                    result = EncodedStrings.Get(24182);
                }
            }
            else if (this.selectedMode == 3)
            {
                // In mode 3 the first slot is keyed by 24193, and the second pass returns that
                // same key for the 22106 name.
                if (folderName.EndsWith(EncodedStrings.Get(24193)))
                {
                    folderName = EncodedStrings.Get(22106);
                }
                else if (folderName.EndsWith(EncodedStrings.Get(23459)))
                {
                    folderName = EncodedStrings.Get(21113);
                }
                else if (folderName.EndsWith(EncodedStrings.Get(23482)))
                {
                    folderName = EncodedStrings.Get(22133);
                }
                else if (folderName.EndsWith(EncodedStrings.Get(23505)))
                {
                    folderName = EncodedStrings.Get(22146);
                }
                else if (folderName.EndsWith(EncodedStrings.Get(24230)))
                {
                    folderName = EncodedStrings.Get(22159);
                }
                else if (folderName.EndsWith(EncodedStrings.Get(23539)))
                {
                    folderName = EncodedStrings.Get(22197);
                }
                else if (folderName.EndsWith(EncodedStrings.Get(23522)))
                {
                    // Key 23522 is also the seventh-slot name in modes 5 and 6. A folder ending
                    // with it is mapped to the 22180 name in all three modes.
                    folderName = EncodedStrings.Get(22180);
                }
                else if (folderName.EndsWith(EncodedStrings.Get(24267)))
                {
                    folderName = EncodedStrings.Get(22225);
                }
                else if (folderName.EndsWith(EncodedStrings.Get(24284)))
                {
                    folderName = EncodedStrings.Get(22214);
                }
                // Same second pass as in the other modes, here returning mode 3 keys. For example,
                // a name ending with 23505 was rewritten to 22146 above, matches the fourth test
                // here and returns 23505.
                if (folderName.ToLower().EndsWith(EncodedStrings.Get(22106)))
                {
                    result = EncodedStrings.Get(24193);
                }
                else if (folderName.ToLower().EndsWith(EncodedStrings.Get(21113)))
                {
                    result = EncodedStrings.Get(23459);
                }
                else if (folderName.ToLower().EndsWith(EncodedStrings.Get(22133)))
                {
                    result = EncodedStrings.Get(23482);
                }
                else if (folderName.ToLower().EndsWith(EncodedStrings.Get(22146)))
                {
                    result = EncodedStrings.Get(23505);
                }
                else if (folderName.ToLower().EndsWith(EncodedStrings.Get(22159)) || folderName.ToLower().EndsWith(EncodedStrings.Get(22236)))
                {
                    result = EncodedStrings.Get(24230);
                }
                else if (folderName.ToLower().EndsWith(EncodedStrings.Get(22197)))
                {
                    result = EncodedStrings.Get(23539);
                }
                else if (folderName.ToLower().EndsWith(EncodedStrings.Get(22180)))
                {
                    // Returns 23522, the seventh-slot key that mode 3 shares with modes 5 and 6.
                    result = EncodedStrings.Get(23522);
                }
                else if (folderName.ToLower().EndsWith(EncodedStrings.Get(22225)))
                {
                    result = EncodedStrings.Get(24267);
                }
                else if (folderName.ToLower().EndsWith(EncodedStrings.Get(22214)))
                {
                    result = EncodedStrings.Get(24284);
                }
            }
            else if (this.selectedMode == 4)
            {
                // Mode 4 pairs 23556, 23597, 23634, 23669, 24299, 23707, 23686, 24336 and 24349
                // with the standard slots in order.
                if (folderName.EndsWith(EncodedStrings.Get(23556)))
                {
                    folderName = EncodedStrings.Get(22106);
                }
                else if (folderName.EndsWith(EncodedStrings.Get(23597)))
                {
                    folderName = EncodedStrings.Get(21113);
                }
                else if (folderName.EndsWith(EncodedStrings.Get(23634)))
                {
                    folderName = EncodedStrings.Get(22133);
                }
                else if (folderName.EndsWith(EncodedStrings.Get(23669)))
                {
                    folderName = EncodedStrings.Get(22146);
                }
                else if (folderName.EndsWith(EncodedStrings.Get(24299)))
                {
                    folderName = EncodedStrings.Get(22159);
                }
                else if (folderName.EndsWith(EncodedStrings.Get(23707)))
                {
                    folderName = EncodedStrings.Get(22197);
                }
                else if (folderName.EndsWith(EncodedStrings.Get(23686)))
                {
                    // Key 23686 is the seventh-slot name in mode 7 as well, so both modes map it
                    // to 22180.
                    folderName = EncodedStrings.Get(22180);
                }
                else if (folderName.EndsWith(EncodedStrings.Get(24336)))
                {
                    folderName = EncodedStrings.Get(22225);
                }
                else if (folderName.EndsWith(EncodedStrings.Get(24349)))
                {
                    folderName = EncodedStrings.Get(22214);
                }
                // Second pass for mode 4. A lowered folder name ending in a standard key returns
                // the mode 4 key of that slot.
                if (folderName.ToLower().EndsWith(EncodedStrings.Get(22106)))
                {
                    result = EncodedStrings.Get(23556);
                }
                else if (folderName.ToLower().EndsWith(EncodedStrings.Get(21113)))
                {
                    result = EncodedStrings.Get(23597);
                }
                else if (folderName.ToLower().EndsWith(EncodedStrings.Get(22133)))
                {
                    result = EncodedStrings.Get(23634);
                }
                else if (folderName.ToLower().EndsWith(EncodedStrings.Get(22146)))
                {
                    result = EncodedStrings.Get(23669);
                }
                else if (folderName.ToLower().EndsWith(EncodedStrings.Get(22159)) || folderName.ToLower().EndsWith(EncodedStrings.Get(22236)))
                {
                    // Either the 22159 or the 22236 ending leads to 24299.
                    result = EncodedStrings.Get(24299);
                }
                else if (folderName.ToLower().EndsWith(EncodedStrings.Get(22197)))
                {
                    result = EncodedStrings.Get(23707);
                }
                else if (folderName.ToLower().EndsWith(EncodedStrings.Get(22180)))
                {
                    result = EncodedStrings.Get(23686);
                }
                else if (folderName.ToLower().EndsWith(EncodedStrings.Get(22225)))
                {
                    result = EncodedStrings.Get(24336);
                }
                else if (folderName.ToLower().EndsWith(EncodedStrings.Get(22214)))
                {
                    result = EncodedStrings.Get(24349);
                }
            }
            else if (this.selectedMode == 5)
            {
                // Mode 5 block. Its sixth and seventh keys, 23788 and 23522, are not unique to
                // this mode.
                if (folderName.EndsWith(EncodedStrings.Get(23726)))
                {
                    folderName = EncodedStrings.Get(22106);
                }
                else if (folderName.EndsWith(EncodedStrings.Get(23749)))
                {
                    folderName = EncodedStrings.Get(21113);
                }
                else if (folderName.EndsWith(EncodedStrings.Get(23762)))
                {
                    folderName = EncodedStrings.Get(22133);
                }
                else if (folderName.EndsWith(EncodedStrings.Get(23775)))
                {
                    folderName = EncodedStrings.Get(22146);
                }
                else if (folderName.EndsWith(EncodedStrings.Get(24360)))
                {
                    folderName = EncodedStrings.Get(22159);
                }
                else if (folderName.EndsWith(EncodedStrings.Get(23788)))
                {
                    folderName = EncodedStrings.Get(22197);
                }
                else if (folderName.EndsWith(EncodedStrings.Get(23522)))
                {
                    // 23522 is reused here from mode 3 and used again by mode 6.
                    folderName = EncodedStrings.Get(22180);
                }
                else if (folderName.EndsWith(EncodedStrings.Get(24375)))
                {
                    folderName = EncodedStrings.Get(22225);
                }
                else if (folderName.EndsWith(EncodedStrings.Get(24394)))
                {
                    folderName = EncodedStrings.Get(22214);
                }
                // Second pass for mode 5, giving back the same keys the first pass tested for each
                // slot.
                if (folderName.ToLower().EndsWith(EncodedStrings.Get(22106)))
                {
                    result = EncodedStrings.Get(23726);
                }
                else if (folderName.ToLower().EndsWith(EncodedStrings.Get(21113)))
                {
                    result = EncodedStrings.Get(23749);
                }
                else if (folderName.ToLower().EndsWith(EncodedStrings.Get(22133)))
                {
                    result = EncodedStrings.Get(23762);
                }
                else if (folderName.ToLower().EndsWith(EncodedStrings.Get(22146)))
                {
                    result = EncodedStrings.Get(23775);
                }
                else if (folderName.ToLower().EndsWith(EncodedStrings.Get(22159)) || folderName.ToLower().EndsWith(EncodedStrings.Get(22236)))
                {
                    result = EncodedStrings.Get(24360);
                }
                else if (folderName.ToLower().EndsWith(EncodedStrings.Get(22197)))
                {
                    result = EncodedStrings.Get(23788);
                }
                else if (folderName.ToLower().EndsWith(EncodedStrings.Get(22180)))
                {
                    // Returns 23522 for the 22180 slot, the same value modes 3 and 6 return.
                    result = EncodedStrings.Get(23522);
                }
                else if (folderName.ToLower().EndsWith(EncodedStrings.Get(22225)))
                {
                    result = EncodedStrings.Get(24375);
                }
                else if (folderName.ToLower().EndsWith(EncodedStrings.Get(22214)))
                {
                    result = EncodedStrings.Get(24394);
                }
            }
            else if (this.selectedMode == 6)
            {
                // Mode 6 block. Its first four, fifth, eighth and ninth keys are its own.
                if (folderName.EndsWith(EncodedStrings.Get(23807)))
                {
                    folderName = EncodedStrings.Get(22106);
                }
                else if (folderName.EndsWith(EncodedStrings.Get(23844)))
                {
                    folderName = EncodedStrings.Get(21113);
                }
                else if (folderName.EndsWith(EncodedStrings.Get(23859)))
                {
                    folderName = EncodedStrings.Get(22133);
                }
                else if (folderName.EndsWith(EncodedStrings.Get(23872)))
                {
                    folderName = EncodedStrings.Get(22146);
                }
                else if (folderName.EndsWith(EncodedStrings.Get(24419)))
                {
                    folderName = EncodedStrings.Get(22159);
                }
                else if (folderName.EndsWith(EncodedStrings.Get(23788)))
                {
                    // Mode 6 takes its sixth-slot name 23788 from mode 5 and its seventh-slot name
                    // 23522 from modes 3 and 5. For those two folders, modes 5 and 6 behave
                    // identically in both passes.
                    folderName = EncodedStrings.Get(22197);
                }
                else if (folderName.EndsWith(EncodedStrings.Get(23522)))
                {
                    folderName = EncodedStrings.Get(22180);
                }
                else if (folderName.EndsWith(EncodedStrings.Get(24452)))
                {
                    folderName = EncodedStrings.Get(22225);
                }
                else if (folderName.EndsWith(EncodedStrings.Get(24469)))
                {
                    folderName = EncodedStrings.Get(22214);
                }
                // Second pass for mode 6; an unmatched name still returns the empty string.
                if (folderName.ToLower().EndsWith(EncodedStrings.Get(22106)))
                {
                    result = EncodedStrings.Get(23807);
                }
                else if (folderName.ToLower().EndsWith(EncodedStrings.Get(21113)))
                {
                    result = EncodedStrings.Get(23844);
                }
                else if (folderName.ToLower().EndsWith(EncodedStrings.Get(22133)))
                {
                    result = EncodedStrings.Get(23859);
                }
                else if (folderName.ToLower().EndsWith(EncodedStrings.Get(22146)))
                {
                    result = EncodedStrings.Get(23872);
                }
                else if (folderName.ToLower().EndsWith(EncodedStrings.Get(22159)) || folderName.ToLower().EndsWith(EncodedStrings.Get(22236)))
                {
                    result = EncodedStrings.Get(24419);
                }
                else if (folderName.ToLower().EndsWith(EncodedStrings.Get(22197)))
                {
                    result = EncodedStrings.Get(23788);
                }
                else if (folderName.ToLower().EndsWith(EncodedStrings.Get(22180)))
                {
                    result = EncodedStrings.Get(23522);
                }
                else if (folderName.ToLower().EndsWith(EncodedStrings.Get(22225)))
                {
                    result = EncodedStrings.Get(24452);
                }
                else if (folderName.ToLower().EndsWith(EncodedStrings.Get(22214)))
                {
                    result = EncodedStrings.Get(24469);
                }
            }
            else if (this.selectedMode == 7)
            {
                // Mode 7 pairs 23883, 23898, 23929, 23960, 24484, 23971, 23686, 24511 and 24528
                // with the standard slots in order.
                if (folderName.EndsWith(EncodedStrings.Get(23883)))
                {
                    folderName = EncodedStrings.Get(22106);
                }
                else if (folderName.EndsWith(EncodedStrings.Get(23898)))
                {
                    folderName = EncodedStrings.Get(21113);
                }
                else if (folderName.EndsWith(EncodedStrings.Get(23929)))
                {
                    folderName = EncodedStrings.Get(22133);
                }
                else if (folderName.EndsWith(EncodedStrings.Get(23960)))
                {
                    folderName = EncodedStrings.Get(22146);
                }
                else if (folderName.EndsWith(EncodedStrings.Get(24484)))
                {
                    folderName = EncodedStrings.Get(22159);
                }
                else if (folderName.EndsWith(EncodedStrings.Get(23971)))
                {
                    folderName = EncodedStrings.Get(22197);
                }
                else if (folderName.EndsWith(EncodedStrings.Get(23686)))
                {
                    // 23686 is shared with mode 4, so the same folder ending maps to 22180 in
                    // either mode.
                    folderName = EncodedStrings.Get(22180);
                }
                else if (folderName.EndsWith(EncodedStrings.Get(24511)))
                {
                    folderName = EncodedStrings.Get(22225);
                }
                else if (folderName.EndsWith(EncodedStrings.Get(24528)))
                {
                    folderName = EncodedStrings.Get(22214);
                }
                // Second pass for mode 7, built like the one in mode 1.
                if (folderName.ToLower().EndsWith(EncodedStrings.Get(22106)))
                {
                    result = EncodedStrings.Get(23883);
                }
                else if (folderName.ToLower().EndsWith(EncodedStrings.Get(21113)))
                {
                    result = EncodedStrings.Get(23898);
                }
                else if (folderName.ToLower().EndsWith(EncodedStrings.Get(22133)))
                {
                    result = EncodedStrings.Get(23929);
                }
                else if (folderName.ToLower().EndsWith(EncodedStrings.Get(22146)))
                {
                    result = EncodedStrings.Get(23960);
                }
                else if (folderName.ToLower().EndsWith(EncodedStrings.Get(22159)) || folderName.ToLower().EndsWith(EncodedStrings.Get(22236)))
                {
                    result = EncodedStrings.Get(24484);
                }
                else if (folderName.ToLower().EndsWith(EncodedStrings.Get(22197)))
                {
                    result = EncodedStrings.Get(23971);
                }
                else if (folderName.ToLower().EndsWith(EncodedStrings.Get(22180)))
                {
                    // Returns the shared key 23686 for the 22180 slot.
                    result = EncodedStrings.Get(23686);
                }
                else if (folderName.ToLower().EndsWith(EncodedStrings.Get(22225)))
                {
                    result = EncodedStrings.Get(24511);
                }
                else if (folderName.ToLower().EndsWith(EncodedStrings.Get(22214)))
                {
                    result = EncodedStrings.Get(24528);
                }
            }
            else if (this.selectedMode == 8)
            {
                // Mode 8 is the last recognised value, and its keys are not used by any other
                // mode. A selectedMode above 8 falls past this block with no match.
                if (folderName.EndsWith(EncodedStrings.Get(23988)))
                {
                    folderName = EncodedStrings.Get(22106);
                }
                else if (folderName.EndsWith(EncodedStrings.Get(24007)))
                {
                    folderName = EncodedStrings.Get(21113);
                }
                else if (folderName.EndsWith(EncodedStrings.Get(24026)))
                {
                    folderName = EncodedStrings.Get(22133);
                }
                else if (folderName.EndsWith(EncodedStrings.Get(24043)))
                {
                    folderName = EncodedStrings.Get(22146);
                }
                else if (folderName.EndsWith(EncodedStrings.Get(24537)))
                {
                    folderName = EncodedStrings.Get(22159);
                }
                else if (folderName.EndsWith(EncodedStrings.Get(24083)))
                {
                    // Like mode 1, the sixth test uses 24083 before the seventh uses 24064, and
                    // each pairs with 22197 and 22180 respectively in both passes.
                    folderName = EncodedStrings.Get(22197);
                }
                else if (folderName.EndsWith(EncodedStrings.Get(24064)))
                {
                    folderName = EncodedStrings.Get(22180);
                }
                else if (folderName.EndsWith(EncodedStrings.Get(24556)))
                {
                    folderName = EncodedStrings.Get(22225);
                }
                else if (folderName.EndsWith(EncodedStrings.Get(24573)))
                {
                    folderName = EncodedStrings.Get(22214);
                }
                // Second pass for mode 8. An ending of 22236 here yields 24537, the same slot as
                // 22159.
                if (folderName.ToLower().EndsWith(EncodedStrings.Get(22106)))
                {
                    result = EncodedStrings.Get(23988);
                }
                else if (folderName.ToLower().EndsWith(EncodedStrings.Get(21113)))
                {
                    result = EncodedStrings.Get(24007);
                }
                else if (folderName.ToLower().EndsWith(EncodedStrings.Get(22133)))
                {
                    result = EncodedStrings.Get(24026);
                }
                else if (folderName.ToLower().EndsWith(EncodedStrings.Get(22146)))
                {
                    result = EncodedStrings.Get(24043);
                }
                else if (folderName.ToLower().EndsWith(EncodedStrings.Get(22159)) || folderName.ToLower().EndsWith(EncodedStrings.Get(22236)))
                {
                    result = EncodedStrings.Get(24537);
                }
                else if (folderName.ToLower().EndsWith(EncodedStrings.Get(22197)))
                {
                    result = EncodedStrings.Get(24083);
                }
                else if (folderName.ToLower().EndsWith(EncodedStrings.Get(22180)))
                {
                    result = EncodedStrings.Get(24064);
                }
                else if (folderName.ToLower().EndsWith(EncodedStrings.Get(22225)))
                {
                    result = EncodedStrings.Get(24556);
                }
                else if (folderName.ToLower().EndsWith(EncodedStrings.Get(22214)))
                {
                    // Last test of the last mode. If nothing matched, the empty result carries
                    // through to the return.
                    result = EncodedStrings.Get(24573);
                }
            }
            // Reached from every path, including unrecognised modes. The value is string.Empty
            // unless a second-pass test matched, in which case it holds what EncodedStrings.Get
            // returned for that slot's variant key.
            return result;
        }
    }
}
