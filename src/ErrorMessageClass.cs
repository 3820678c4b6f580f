using System.Windows.Forms;

namespace FlashbackDLL
{
    public class ErrorMessageClass
    {
        public static double ErrorMessage(string message, string title)
        {
            return (int)MessageBox.Show(message, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
