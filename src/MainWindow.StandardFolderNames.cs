/*
 * Picks one set of display strings according to the integer field
 * selectedMode and hands them back through ref parameters. An else-if chain
 * compares that field with 1 through 8, so at most one branch runs. Each assignment passes a fixed
 * integer key to A.EncodedStrings.Decode and stores what it returns. The caller owns the seven
 * variables and must initialize them, because any variable the chosen branch skips keeps its prior
 * value.
 */
namespace MBOXConverterWizard
{
    public partial class MainWindow : System.Windows.Forms.Form
    {
        /// <summary>
        /// The parameters are ref rather than out, so no branch has to assign all of them. A field
        /// value outside 1 through 8, such as 0 or 9, matches no branch and returns all seven
        /// strings exactly as the caller passed them.
        /// </summary>
        private void GetMappedStandardFolderNames(
           ref string firstText,
           ref string secondText,
           ref string thirdText,
           ref string fourthText,
           ref string fifthText,
           ref string sixthText,
           ref string seventhText
        )
        {
            // The values tested are all distinct, so the order of the branches does not change the
            // result. Value 1 is the only case that writes all seven parameters.
            if (selectedMode == 1)
            {
                firstText = A.EncodedStrings.
                   Decode(23108);
                secondText = A.EncodedStrings.
                   Decode(23143);
                thirdText = A.EncodedStrings.
                   Decode(23164);
                fourthText = A.EncodedStrings.
                   Decode(23187);
                // A caller that reuses one variable across calls still sees the type-1 fifth text
                // after switching to types 2 through 8, unless it resets that variable itself.
                fifthText = A.EncodedStrings.
                   Decode(23206);
                sixthText = A.EncodedStrings.
                   Decode(23237);
                seventhText = A.EncodedStrings.
                   Decode(23250);
            }
            else if (selectedMode == 2)
            {
                firstText = A.EncodedStrings.
                   Decode(23281);
                secondText = A.EncodedStrings.
                   Decode(23318);
                thirdText = A.EncodedStrings.
                   Decode(23355);
                fourthText = A.EncodedStrings.
                   Decode(23382);
                sixthText = A.EncodedStrings.
                   Decode(23403);
                seventhText = A.EncodedStrings.
                   Decode(8348);
            }
            else if (selectedMode == 3)
            {
                firstText = A.EncodedStrings.
                   Decode(23424);
                secondText = A.EncodedStrings.
                   Decode(23459);
                thirdText = A.EncodedStrings.
                   Decode(23482);
                fourthText = A.EncodedStrings.
                   Decode(23505);
                // Key 23522 is also used for sixthText in types 5 and 6, so these three types
                // always get the same sixth text. Changing the key here affects only type 3.
                sixthText = A.EncodedStrings.
                   Decode(23522);
                seventhText = A.EncodedStrings.
                   Decode(23539);
            }
            else if (selectedMode == 4)
            {
                firstText = A.EncodedStrings.
                   Decode(23556);
                secondText = A.EncodedStrings.
                   Decode(23597);
                thirdText = A.EncodedStrings.
                   Decode(23634);
                fourthText = A.EncodedStrings.
                   Decode(23669);
                // Key 23686 recurs for sixthText in type 7, so types 4 and 7 share their sixth
                // text.
                sixthText = A.EncodedStrings.
                   Decode(23686);
                seventhText = A.EncodedStrings.
                   Decode(23707);
            }
            else if (selectedMode == 5)
            {
                firstText = A.EncodedStrings.
                   Decode(23726);
                secondText = A.EncodedStrings.
                   Decode(23749);
                thirdText = A.EncodedStrings.
                   Decode(23762);
                fourthText = A.EncodedStrings.
                   Decode(23775);
                // Types 5 and 6 pass the same keys, 23522 and 23788, for the sixth and seventh
                // texts, so only their first four texts can differ.
                sixthText = A.EncodedStrings.
                   Decode(23522);
                seventhText = A.EncodedStrings.
                   Decode(23788);
            }
            else if (selectedMode == 6)
            {
                firstText = A.EncodedStrings.
                   Decode(23807);
                secondText = A.EncodedStrings.
                   Decode(23844);
                thirdText = A.EncodedStrings.
                   Decode(23859);
                fourthText = A.EncodedStrings.
                   Decode(23872);
                sixthText = A.EncodedStrings.
                   Decode(23522);
                seventhText = A.EncodedStrings.
                   Decode(23788);
            }
            else if (selectedMode == 7)
            {
                firstText = A.EncodedStrings.
                   Decode(23883);
                secondText = A.EncodedStrings.
                   Decode(23898);
                thirdText = A.EncodedStrings.
                   Decode(23929);
                fourthText = A.EncodedStrings.
                   Decode(23960);
                sixthText = A.EncodedStrings.
                   Decode(23686);
                seventhText = A.EncodedStrings.
                   Decode(23971);
            }
            else if (selectedMode == 8)
            {
                firstText = A.EncodedStrings.
                   Decode(23988);
                secondText = A.EncodedStrings.
                   Decode(24007);
                thirdText = A.EncodedStrings.
                   Decode(24026);
                fourthText = A.EncodedStrings.
                   Decode(24043);
                // None of type 8's six keys appears in any other branch, so editing one affects
                // only this type.
                sixthText = A.EncodedStrings.
                   Decode(24064);
                seventhText = A.EncodedStrings.
                   Decode(24083);
            }
        }
    }
}
