/*
 * Builds a 38-row, 4-column string table of option texts for the form by passing each numeric text
 * id to A.AApplication.GetDecryptedString. LoadOptionTable walks OptionTableIds cell by cell, and
 * when sourceMode equals the string for id 27441, column 1 of the rows listed in AlternateLabelIds
 * takes its id from there instead. The finished table is stored in the shared optionTable field.
 */
using System.Windows.Forms;

namespace MBOXConverterWizard
{
    public partial class MainWindow : Form
    {
        // Text ids for each option row; 0 stands for an empty cell.
        private static readonly int[,] OptionTableIds =
        {
            { 3023, 3026, 0, 0 },
            { 3041, 3044, 3079, 0 },
            { 3084, 3087, 0, 3106 },
            { 3084, 3129, 0, 3150 },
            { 3084, 3171, 0, 0 },
            { 3084, 3194, 0, 0 },
            { 3084, 3205, 0, 3218 },
            { 3023, 3241, 3260, 3267 },
            { 3023, 3296, 3313, 0 },
            { 3023, 3332, 3349, 0 },
            { 3023, 3382, 3395, 0 },
            { 3041, 3410, 3451, 0 },
            { 3084, 3460, 0, 3475 },
            { 3084, 3544, 0, 3565 },
            { 3023, 3620, 3639, 3652 },
            { 3023, 3719, 3748, 3811 },
            { 3023, 3824, 3849, 3908 },
            { 3023, 3915, 3940, 4003 },
            { 3023, 4050, 4061, 4122 },
            { 3023, 4233, 4248, 4299 },
            { 3023, 4368, 4401, 4430 },
            { 3041, 4525, 4584, 0 },
            { 3084, 4617, 0, 4648 },
            { 3084, 4701, 0, 4728 },
            { 3084, 4773, 0, 4802 },
            { 3084, 4950, 0, 4991 },
            { 3084, 5155, 0, 5188 },
            { 3023, 5386, 5401, 5430 },
            { 3023, 5549, 5582, 5591 },
            { 3023, 5624, 5645, 0 },
            { 3023, 5708, 5725, 0 },
            { 3023, 5784, 5809, 0 },
            { 3041, 5838, 5889, 0 },
            { 3084, 5922, 0, 0 },
            { 3084, 5945, 0, 0 },
            { 3084, 5964, 0, 5985 },
            { 3084, 6024, 0, 6057 },
            { 3084, 6098, 0, 6123 }
        };

        // Row index and label text id used instead of column 1 in the alternate mode.
        private static readonly int[,] AlternateLabelIds =
        {
            { 2, 27448 },
            { 3, 27467 },
            { 15, 27480 },
            { 18, 27517 },
            { 19, 27600 },
            { 29, 27685 }
        };

        private void LoadOptionTable()
        {
            // This runs outside the try block, so an exception from this lookup reaches the caller
            // instead of the empty catch.
            bool useAlternateLabels = sourceMode == A.AApplication.GetDecryptedString(27441);
            try
            {
                // Sizes come from the array itself, so rows or columns added to OptionTableIds
                // need no change here.
                int rowCount = OptionTableIds.GetLength(0);
                int columnCount = OptionTableIds.GetLength(1);
                string[,] table = new string[rowCount, columnCount];
                for (int row = 0; row < rowCount; row++)
                {
                    for (int column = 0; column < columnCount; column++)
                    {
                        int textId = OptionTableIds[row, column];
                        // Only column 1 is swapped, and only for listed rows: for example, row 2
                        // gets 27448 instead of 3087, while row 4 keeps 3171.
                        if (useAlternateLabels && column == 1)
                        {
                            // A linear scan where the first matching row index wins.
                            for (int i = 0; i < AlternateLabelIds.GetLength(0); i++)
                            {
                                if (AlternateLabelIds[i, 0] == row)
                                {
                                    textId = AlternateLabelIds[i, 1];
                                    break;
                                }
                            }
                        }
                        // A zero id becomes an empty string without any lookup.
                        table[row, column] = textId == 0 ? "" : A.AApplication.GetDecryptedString(textId);
                    }
                }
                // Assigned only after every cell is filled, so if a lookup throws, optionTable
                // keeps its previous value rather than a partly built table.
                optionTable = table;
            }
            catch
            {
            }
        }
    }
}
