using System;
using System.Windows.Forms;

namespace EvvaVia
{
    /// <summary>
    /// Shows the licence and takes an e-mail address and a serial key to activate.
    /// </summary>
    public class ActivateSoftware : Form
    {
        public Product pd;
        public Lisense lc;

        public ActivateSoftware()
        {
            throw new NotSupportedException("Issue E: activation dialog.");
        }
    }
}
