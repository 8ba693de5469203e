using System.Windows.Forms;

namespace ClashDetection
{
    /// <summary>
    /// KeyPress rule for the soft clash distance box.
    /// </summary>
    class NumJudger
    {
        /// <summary>
        /// Returns true when the key is to be dropped: anything but a digit, '.' or backspace.
        /// </summary>
        public bool NumJudger_hm(KeyPressEventArgs e)
        {
            return !(char.IsDigit(e.KeyChar) || e.KeyChar == '.' || e.KeyChar == '\b');
        }
    }
}
