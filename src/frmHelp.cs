/*
 * Shows one game mode's rules in a fixed dialog centred on its parent. The constructor first
 * builds the label and the Close button in InitializeComponent, then sets the window title and the
 * label text for the chosen mode. Close is also the form's accept button, so Enter and a click
 * both end the dialog through btnClose_Click.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace sudokuplus
{
    /// <summary>
    /// How to Play: gamemode 0 shows the classic rules, 1 the arcade rules.
    /// </summary>
    public class frmHelp : Form
    {
        private Label lblRules;
        private Button btnClose;

        public frmHelp(int gamemode)
        {
            // Has to run first, since lblRules is null until InitializeComponent creates it.
            InitializeComponent();

            // Any value other than 0, not only 1, falls through to the arcade rules.
            if (gamemode == 0)
            {
                Text = "How to Play - Classic";
                // The blank lines made by each \n\n split the one label into paragraphs; the label
                // has a fixed 400 by 250 size.
                lblRules.Text = "Fill every empty cell so that each row, each column and each 3x3 box holds the digits 1 to 9 once. "
                    + "Type a digit into a cell, or right-click the cell and choose one.\n\n"
                    + "The clock counts up while you play. Pause (F2) stops it and covers the grid until you resume.\n\n"
                    + "Check (F6) counts the cells that are still empty or wrong and adds 5s to your time. "
                    + "When none are left the puzzle is completed and your time goes into the Hall of Fame.\n\n"
                    + "Hint (F5) fills one empty or wrong cell with its digit and adds 10s to your time.";
            }
            else
            {
                Text = "How to Play - Arcade";
                lblRules.Text = "Fill the grid before the time bar runs out. Each right digit adds 10s, each wrong one takes 5s away. "
                    + "Hint (F5) fills one empty or wrong cell and takes 10s away. The Pause button stops the time.\n\n"
                    + "Four special cells are coloured. Fill one correctly and:\n"
                    + "Red clears a whole box,\n"
                    + "Blue clears a whole row,\n"
                    + "Green clears a whole column,\n"
                    + "Yellow clears all cells of the same digit.\n"
                    + "A wrong digit in a special cell destroys it.\n\n"
                    + "A full grid takes you to the next level, with less time and, from levels 6 and 16, harder puzzles. "
                    + "When the time is up the game ends and your level goes into the Hall of Fame.";
            }
        }

        /// <summary>
        /// Only closes the form; the title and rules need no saving.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            this.lblRules = new Label();
            this.btnClose = new Button();
            this.SuspendLayout();
            // 
            // lblRules
            // 
            this.lblRules.Location = new Point(12, 12);
            this.lblRules.Name = "lblRules";
            this.lblRules.Size = new Size(400, 250);
            this.lblRules.TabIndex = 0;
            // 
            // btnClose
            // 
            this.btnClose.Location = new Point(337, 270);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(75, 23);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // frmHelp
            // 
            this.AcceptButton = this.btnClose;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(424, 305);
            this.Controls.Add(this.lblRules);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmHelp";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
    }
}
