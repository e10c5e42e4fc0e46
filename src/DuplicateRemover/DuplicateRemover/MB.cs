/*
 * Shows modal message boxes titled with the application's product name, each with a single OK
 * button and either an information or an error icon.
 */
using System.Windows.Forms;

namespace DuplicateRemover.DuplicateRemover
{
    public class MB
    {
        public static void ShowInfo(string info)
        {
            MessageBox.Show(info, Application.ProductName,
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static void ShowError(string error)
        {
            MessageBox.Show(error, Application.ProductName,
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
