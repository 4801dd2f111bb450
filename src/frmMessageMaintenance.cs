/*
 * A fixed-text message window whose control box is hidden, so it has no title-bar close button;
 * Dispose releases the designer's component container.
 */
using System.Windows.Forms;
using DagsAvslut.Properties;

namespace DagsAvslut
{
    public partial class frmMessageMaintenance : Form
    {
        public frmMessageMaintenance()
        {
            InitializeComponent();
            ControlBox = false;
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


    }
}
