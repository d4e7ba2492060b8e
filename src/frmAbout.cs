/*
 * Shows an about dialog with a splash image as its background and labels that, when the form
 * loads, show the application's name, version, company and executable path.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace sudokuplus
{
    public partial class frmAbout : Form
    {
        public frmAbout()
        { 
            InitializeComponent();
        }

        private void frmAbout_Load(object sender, EventArgs e)
        {    // Setup the splash graphic
                // If the image is missing or cannot be read, only a message is shown, and the
                // labels below are still filled in.
                try
                {
                    BackgroundImage = Image.FromFile("Data/splash.jpg");
                }
                catch
                {
                    MessageBox.Show("Error Loading About Image!", "Error!");
                }
                // Fill in some information
                lblProductName.Text = Application.ProductName;
                lblProductVersion.Text = Application.ProductVersion;
                lblCompanyName.Text = Application.CompanyName;
                lblExecutablePath.Text = Application.ExecutablePath;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
