/*
 * Collects a player name, a game mode and a difficulty, then starts a new game, loads a saved one
 * or opens the Hall of Fame. Both game paths go through PlayGame, which hides the menu and shows
 * the game window modally. When that dialog returns, however it ended, PlayGame enables the menu
 * and shows it again unless it has been disposed. GetDifficulty turns the radio buttons into the
 * strings Easy, Medium or Hard, for both a new classic game and the Hall of Fame's first tab.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace sudokuplus
{
    /// <summary>
    /// The program's start: the player's name, the game mode and the difficulty, and the buttons
    /// that start, load or rank a game.
    /// </summary>
    public class frmMenu : Form
    {
        private Label lblName;
        private TextBox txtName;
        private GroupBox grpMode;
        private RadioButton rbClassic;
        private RadioButton rbArcade;
        private GroupBox grpDifficulty;
        private RadioButton rbEasy;
        private RadioButton rbMedium;
        private RadioButton rbHard;
        private Button btnNewGame;
        private Button btnLoadGame;
        private Button btnHallofFame;
        private Button btnExit;
        private OpenFileDialog loadGameDialog;

        public frmMenu()
        {
            InitializeComponent();
        }

        private string GetDifficulty()
        {
            // Hard is the fallback when neither of the first two is checked, so the method never
            // returns null.
            if (rbEasy.Checked) return "Easy";
            else if (rbMedium.Checked) return "Medium";
            else return "Hard";
        }

        /// <summary>
        /// The game window hides itself to come back here (Exit to Menu, a solved classic puzzle,
        /// arcade time up). Closing it ends the program in frmMain_FormClosed.
        /// </summary>
        private void PlayGame(frmMain gameForm)
        {
            Hide();
            // Blocks until the game window closes or hides itself; the menu stays hidden
            // meanwhile.
            gameForm.ShowDialog();
            // Mono leaves the menu disabled when a dialog ends by hiding itself.
            Enabled = true;
            // When the game window ended the whole program, the menu is already disposed and Show
            // would throw, so it stays closed.
            if (!IsDisposed) Show();
        }

        private void btnNewGame_Click(object sender, EventArgs e)
        {
            clsProfile profile = new clsProfile();
            string errmsg = "";
            // Every state but Arcade checked, Classic included, gives mode 0.
            int gamemode = rbArcade.Checked ? 1 : 0;
            // An arcade game starts at level 1, which ArcadeVictory plays on Easy.
            string difficulty = gamemode == 1 ? "Easy" : GetDifficulty();

            // A blank or whitespace-only name makes CreateProfile fail and fill errmsg, and then
            // no game window is built.
            if (!profile.CreateProfile(txtName.Text, difficulty, 1, gamemode, ref errmsg))
            {
                MessageBox.Show(errmsg, "Error Creating Profile!", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            PlayGame(new frmMain(profile));
        }

        private void btnLoadGame_Click(object sender, EventArgs e)
        {
            // A cancelled dialog opens nothing. The game is built from the chosen file alone, so
            // the name box and the radio buttons are not read here.
            if (loadGameDialog.ShowDialog() == DialogResult.OK)
            {
                PlayGame(new frmMain(loadGameDialog.FileName));
            }
        }

        private void btnHallofFame_Click(object sender, EventArgs e)
        {
            // The chosen difficulty's tab opens first; 1 means opened from the menu.
            clsProfile profile = new clsProfile();
            profile.SetDifficuty(GetDifficulty());
            frmHallofFame hofForm = new frmHallofFame(TimeSpan.Zero, 0, profile, 1);
            hofForm.ShowDialog();
            // A form shown with ShowDialog is not disposed when it closes, so it is disposed here.
            hofForm.Dispose();
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            this.lblName = new Label();
            this.txtName = new TextBox();
            this.grpMode = new GroupBox();
            this.rbClassic = new RadioButton();
            this.rbArcade = new RadioButton();
            this.grpDifficulty = new GroupBox();
            this.rbEasy = new RadioButton();
            this.rbMedium = new RadioButton();
            this.rbHard = new RadioButton();
            this.btnNewGame = new Button();
            this.btnLoadGame = new Button();
            this.btnHallofFame = new Button();
            this.btnExit = new Button();
            this.loadGameDialog = new OpenFileDialog();
            this.grpMode.SuspendLayout();
            this.grpDifficulty.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new Point(12, 15);
            this.lblName.Name = "lblName";
            this.lblName.Size = new Size(70, 13);
            this.lblName.TabIndex = 0;
            this.lblName.Text = "Player Name:";
            // 
            // txtName
            // 
            this.txtName.Location = new Point(88, 12);
            this.txtName.Name = "txtName";
            this.txtName.Size = new Size(182, 20);
            this.txtName.TabIndex = 1;
            // 
            // grpMode
            // 
            this.grpMode.Controls.Add(this.rbClassic);
            this.grpMode.Controls.Add(this.rbArcade);
            this.grpMode.Location = new Point(12, 42);
            this.grpMode.Name = "grpMode";
            this.grpMode.Size = new Size(258, 45);
            this.grpMode.TabIndex = 2;
            this.grpMode.TabStop = false;
            this.grpMode.Text = "Game Mode";
            // 
            // rbClassic
            // 
            this.rbClassic.AutoSize = true;
            this.rbClassic.Checked = true;
            this.rbClassic.Location = new Point(10, 19);
            this.rbClassic.Name = "rbClassic";
            this.rbClassic.Size = new Size(58, 17);
            this.rbClassic.TabIndex = 0;
            this.rbClassic.TabStop = true;
            this.rbClassic.Text = "Classic";
            // 
            // rbArcade
            // 
            this.rbArcade.AutoSize = true;
            this.rbArcade.Location = new Point(130, 19);
            this.rbArcade.Name = "rbArcade";
            this.rbArcade.Size = new Size(59, 17);
            this.rbArcade.TabIndex = 1;
            this.rbArcade.Text = "Arcade";
            // 
            // grpDifficulty
            // 
            this.grpDifficulty.Controls.Add(this.rbEasy);
            this.grpDifficulty.Controls.Add(this.rbMedium);
            this.grpDifficulty.Controls.Add(this.rbHard);
            this.grpDifficulty.Location = new Point(12, 93);
            this.grpDifficulty.Name = "grpDifficulty";
            this.grpDifficulty.Size = new Size(258, 45);
            this.grpDifficulty.TabIndex = 3;
            this.grpDifficulty.TabStop = false;
            this.grpDifficulty.Text = "Difficulty";
            // 
            // rbEasy
            // 
            this.rbEasy.AutoSize = true;
            this.rbEasy.Checked = true;
            this.rbEasy.Location = new Point(10, 19);
            this.rbEasy.Name = "rbEasy";
            this.rbEasy.Size = new Size(48, 17);
            this.rbEasy.TabIndex = 0;
            this.rbEasy.TabStop = true;
            this.rbEasy.Text = "Easy";
            // 
            // rbMedium
            // 
            this.rbMedium.AutoSize = true;
            this.rbMedium.Location = new Point(90, 19);
            this.rbMedium.Name = "rbMedium";
            this.rbMedium.Size = new Size(62, 17);
            this.rbMedium.TabIndex = 1;
            this.rbMedium.Text = "Medium";
            // 
            // rbHard
            // 
            this.rbHard.AutoSize = true;
            this.rbHard.Location = new Point(180, 19);
            this.rbHard.Name = "rbHard";
            this.rbHard.Size = new Size(48, 17);
            this.rbHard.TabIndex = 2;
            this.rbHard.Text = "Hard";
            // 
            // btnNewGame
            // 
            this.btnNewGame.Location = new Point(12, 150);
            this.btnNewGame.Name = "btnNewGame";
            this.btnNewGame.Size = new Size(125, 23);
            this.btnNewGame.TabIndex = 4;
            this.btnNewGame.Text = "&New Game";
            this.btnNewGame.UseVisualStyleBackColor = true;
            this.btnNewGame.Click += new EventHandler(this.btnNewGame_Click);
            // 
            // btnLoadGame
            // 
            this.btnLoadGame.Location = new Point(145, 150);
            this.btnLoadGame.Name = "btnLoadGame";
            this.btnLoadGame.Size = new Size(125, 23);
            this.btnLoadGame.TabIndex = 5;
            this.btnLoadGame.Text = "&Load Game";
            this.btnLoadGame.UseVisualStyleBackColor = true;
            this.btnLoadGame.Click += new EventHandler(this.btnLoadGame_Click);
            // 
            // btnHallofFame
            // 
            this.btnHallofFame.Location = new Point(12, 179);
            this.btnHallofFame.Name = "btnHallofFame";
            this.btnHallofFame.Size = new Size(125, 23);
            this.btnHallofFame.TabIndex = 6;
            this.btnHallofFame.Text = "&Hall of Fame";
            this.btnHallofFame.UseVisualStyleBackColor = true;
            this.btnHallofFame.Click += new EventHandler(this.btnHallofFame_Click);
            // 
            // btnExit
            // 
            this.btnExit.Location = new Point(145, 179);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new Size(125, 23);
            this.btnExit.TabIndex = 7;
            this.btnExit.Text = "E&xit";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new EventHandler(this.btnExit_Click);
            // 
            // loadGameDialog
            // 
            this.loadGameDialog.DefaultExt = "xml";
            this.loadGameDialog.Filter = "Sudoku+ Save|*.xml|All Files|*.*";
            this.loadGameDialog.Title = "Load Sudoku+ Game";
            // 
            // frmMenu
            // 
            this.AcceptButton = this.btnNewGame;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(282, 214);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.grpMode);
            this.Controls.Add(this.grpDifficulty);
            this.Controls.Add(this.btnNewGame);
            this.Controls.Add(this.btnLoadGame);
            this.Controls.Add(this.btnHallofFame);
            this.Controls.Add(this.btnExit);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "frmMenu";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Sudoku+";
            this.grpMode.ResumeLayout(false);
            this.grpMode.PerformLayout();
            this.grpDifficulty.ResumeLayout(false);
            this.grpDifficulty.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
