/*
 * Starts the program by enabling visual styles, then runs the menu form as the main window.
 */
using System;
using System.Windows.Forms;

namespace sudokuplus
{
static class Program
{
    [STAThread]
    static void Main()
    {
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);
        Application.Run(new frmMenu());
    }
}
}
