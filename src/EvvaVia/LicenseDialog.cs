using System;
using System.Windows.Forms;

namespace EvvaVia
{
    /// <summary>
    /// Shows the product, the licence and the edition the program runs as.
    /// </summary>
    public class LicenseDialog : Form
    {
        public void pmvdFldM6K(Product product)
        {
            throw new NotSupportedException("Issue E: licence dialog.");
        }

        public void Wm0dNI39DW(Lisense license)
        {
            throw new NotSupportedException("Issue E: licence dialog.");
        }

        public void qYod4QGA8H(string edition)
        {
            throw new NotSupportedException("Issue E: licence dialog.");
        }
    }
}
