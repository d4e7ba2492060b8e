/*
 * Runs a 9x9 Sudoku board built from text boxes, in one of two modes chosen by the profile's game
 * mode. Mode 0 counts elapsed time upward and checks the board on request; mode 1 (arcade) counts
 * a time budget down, judges each entry as it is typed and adds four coloured special cells. Board
 * values travel from the boxes into _grid through SaveGrid, go to clsSudokuGame for checking,
 * hints and arcade clears, and come back through UpdateGrid or UpdateArcadeGrid. presetBoxes is
 * raised while code fills boxes so the TextChanged handler skips those writes. gameTimer changes
 * the clock once a second, while barUpdate redraws the display and ends an arcade game when its
 * time runs out.
 */
using System;

namespace sudokuplus
{
    public class frmMain : System.Windows.Forms.Form
    {
        #region Designer-generated stuff

        // Note: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.
        // Do not modify it using the code editor.
        protected override void Dispose(bool disposing)
        {
            // Only an explicit Dispose releases the container; that container owns both timers and
            // the tooltip, so disposing it stops them too.
            if (disposing)
            {
                if (!(components == null))
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Holds gameTimer, barUpdate and toolTip1, which are created with it in
        /// InitializeComponent.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MenuStrip menuMain;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem howToPlayToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeperator3;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.Button btnCheck;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.ToolStripMenuItem gameToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pauseToolStripMenuItem;
        /// <summary>
        /// Set to 1000 ms; each tick adds one second to gameTime or takes one from arcadeTime.
        /// </summary>
        private System.Windows.Forms.Timer gameTimer;
        private System.Windows.Forms.PictureBox pbPause;
        private System.Windows.Forms.Label lblGameTime;
        private System.Windows.Forms.ToolStripMenuItem newGameToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clearPuzzleToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeperator1;
        private System.Windows.Forms.ToolStripMenuItem exitToMenuToolStripMenuItem;
        private System.Windows.Forms.Button btnHint;
        private System.Windows.Forms.ToolStripSeparator toolStripSeperator2;
        private System.Windows.Forms.ToolStripMenuItem checkToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem hintToolStripMenuItem;
        private System.Windows.Forms.ProgressBar pbarTimeBar;
        private System.Windows.Forms.SaveFileDialog saveGameDialog;
        private System.Windows.Forms.ToolStripMenuItem saveGameToolStripMenuItem;
        /// <summary>
        /// No interval is set, so the WinForms Timer default of 100 ms applies; it only redraws the
        /// clock or bar and checks for time running out.
        /// </summary>
        private System.Windows.Forms.Timer barUpdate;
        private System.Windows.Forms.ToolTip toolTip1;
        /// <summary>
        /// The Check menu item and btnCheck share one Click handler, and so do the Hint menu item
        /// and btnHint, so any change to those handlers affects both the menu and the button.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.menuMain = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newGameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearPuzzleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveGameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeperator1 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToMenuToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pauseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeperator2 = new System.Windows.Forms.ToolStripSeparator();
            this.checkToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hintToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.howToPlayToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeperator3 = new System.Windows.Forms.ToolStripSeparator();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.btnCheck = new System.Windows.Forms.Button();
            this.lblStatus = new System.Windows.Forms.Label();
            this.gameTimer = new System.Windows.Forms.Timer(this.components);
            this.pbPause = new System.Windows.Forms.PictureBox();
            this.lblGameTime = new System.Windows.Forms.Label();
            this.btnHint = new System.Windows.Forms.Button();
            this.pbarTimeBar = new System.Windows.Forms.ProgressBar();
            this.saveGameDialog = new System.Windows.Forms.SaveFileDialog();
            this.barUpdate = new System.Windows.Forms.Timer(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.menuMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbPause)).BeginInit();
            this.SuspendLayout();
            // 
            // menuMain
            // 
            this.menuMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.fileToolStripMenuItem,
                this.gameToolStripMenuItem,
                this.helpToolStripMenuItem
            });
            this.menuMain.Location = new System.Drawing.Point(0, 0);
            this.menuMain.Name = "menuMain";
            this.menuMain.Size = new System.Drawing.Size(574, 24);
            this.menuMain.TabIndex = 0;
            this.menuMain.Text = "menuMain";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.newGameToolStripMenuItem,
                this.clearPuzzleToolStripMenuItem,
                this.saveGameToolStripMenuItem,
                this.toolStripSeperator1,
                this.exitToMenuToolStripMenuItem,
                this.exitToolStripMenuItem
            });
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // newGameToolStripMenuItem
            // 
            this.newGameToolStripMenuItem.Name = "newGameToolStripMenuItem";
            this.newGameToolStripMenuItem.ShortcutKeys = (System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N));
            this.newGameToolStripMenuItem.Size = new System.Drawing.Size(175, 22);
            this.newGameToolStripMenuItem.Text = "&New Game";
            this.newGameToolStripMenuItem.Click += new System.EventHandler(this.newGameToolStripMenuItem_Click);
            // 
            // clearPuzzleToolStripMenuItem
            // 
            this.clearPuzzleToolStripMenuItem.Name = "clearPuzzleToolStripMenuItem";
            this.clearPuzzleToolStripMenuItem.Size = new System.Drawing.Size(175, 22);
            this.clearPuzzleToolStripMenuItem.Text = "&Clear Puzzle";
            this.clearPuzzleToolStripMenuItem.Click += new System.EventHandler(this.clearPuzzleToolStripMenuItem_Click);
            // 
            // saveGameToolStripMenuItem
            // 
            this.saveGameToolStripMenuItem.Name = "saveGameToolStripMenuItem";
            this.saveGameToolStripMenuItem.ShortcutKeys = (System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S));
            this.saveGameToolStripMenuItem.Size = new System.Drawing.Size(175, 22);
            this.saveGameToolStripMenuItem.Text = "&Save Game";
            this.saveGameToolStripMenuItem.Click += new System.EventHandler(this.saveGameToolStripMenuItem_Click);
            // 
            // toolStripSeperator1
            // 
            this.toolStripSeperator1.Name = "toolStripSeperator1";
            this.toolStripSeperator1.Size = new System.Drawing.Size(172, 6);
            // 
            // exitToMenuToolStripMenuItem
            // 
            this.exitToMenuToolStripMenuItem.Name = "exitToMenuToolStripMenuItem";
            this.exitToMenuToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F10;
            this.exitToMenuToolStripMenuItem.Size = new System.Drawing.Size(175, 22);
            this.exitToMenuToolStripMenuItem.Text = "Exit to Menu";
            this.exitToMenuToolStripMenuItem.Click += new System.EventHandler(this.exitToMenuToolStripMenuItem_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(175, 22);
            this.exitToolStripMenuItem.Text = "E&xit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // gameToolStripMenuItem
            // 
            this.gameToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.pauseToolStripMenuItem,
                this.toolStripSeperator2,
                this.checkToolStripMenuItem,
                this.hintToolStripMenuItem
            });
            this.gameToolStripMenuItem.Name = "gameToolStripMenuItem";
            this.gameToolStripMenuItem.Size = new System.Drawing.Size(50, 20);
            this.gameToolStripMenuItem.Text = "&Game";
            // 
            // pauseToolStripMenuItem
            // 
            this.pauseToolStripMenuItem.Name = "pauseToolStripMenuItem";
            this.pauseToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F2;
            this.pauseToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.pauseToolStripMenuItem.Text = "Pause";
            this.pauseToolStripMenuItem.Click += new System.EventHandler(this.pauseToolStripMenuItem_Click);
            // 
            // toolStripSeperator2
            // 
            this.toolStripSeperator2.Name = "toolStripSeperator2";
            this.toolStripSeperator2.Size = new System.Drawing.Size(149, 6);
            // 
            // checkToolStripMenuItem
            // 
            this.checkToolStripMenuItem.Name = "checkToolStripMenuItem";
            this.checkToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F6;
            this.checkToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.checkToolStripMenuItem.Text = "&Check";
            this.checkToolStripMenuItem.Click += new System.EventHandler(this.btnCheck_Click);
            // 
            // hintToolStripMenuItem
            // 
            this.hintToolStripMenuItem.Name = "hintToolStripMenuItem";
            this.hintToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.hintToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.hintToolStripMenuItem.Text = "&Hint";
            this.hintToolStripMenuItem.Click += new System.EventHandler(this.btnHint_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.howToPlayToolStripMenuItem,
                this.toolStripSeperator3,
                this.aboutToolStripMenuItem
            });
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.helpToolStripMenuItem.Text = "&Help";
            // 
            // howToPlayToolStripMenuItem
            // 
            this.howToPlayToolStripMenuItem.Name = "howToPlayToolStripMenuItem";
            this.howToPlayToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.howToPlayToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
            this.howToPlayToolStripMenuItem.Text = "How to &Play...";
            this.howToPlayToolStripMenuItem.Click += new System.EventHandler(this.howToPlayToolStripMenuItem_Click);
            // 
            // toolStripSeperator3
            // 
            this.toolStripSeperator3.Name = "toolStripSeperator3";
            this.toolStripSeperator3.Size = new System.Drawing.Size(163, 6);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
            this.aboutToolStripMenuItem.Text = "&About";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // btnCheck
            // 
            this.btnCheck.Location = new System.Drawing.Point(477, 634);
            this.btnCheck.Name = "btnCheck";
            this.btnCheck.Size = new System.Drawing.Size(85, 24);
            this.btnCheck.TabIndex = 1;
            this.btnCheck.Text = "Check";
            this.btnCheck.UseVisualStyleBackColor = true;
            this.btnCheck.Click += new System.EventHandler(this.btnCheck_Click);
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.BackColor = System.Drawing.Color.Transparent;
            this.lblStatus.Location = new System.Drawing.Point(11, 639);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(0, 13);
            this.lblStatus.TabIndex = 2;
            // 
            // gameTimer
            // 
            this.gameTimer.Interval = 1000;
            this.gameTimer.Tick += new System.EventHandler(this.gameTimer_Tick);
            // 
            // pbPause
            // 
            this.pbPause.Location = new System.Drawing.Point(13, 596);
            this.pbPause.Name = "pbPause";
            this.pbPause.Size = new System.Drawing.Size(23, 22);
            this.pbPause.TabIndex = 5;
            this.pbPause.TabStop = false;
            this.pbPause.Visible = false;
            // 
            // lblGameTime
            // 
            this.lblGameTime.AutoSize = true;
            this.lblGameTime.BackColor = System.Drawing.Color.Transparent;
            this.lblGameTime.Location = new System.Drawing.Point(531, 605);
            this.lblGameTime.Name = "lblGameTime";
            this.lblGameTime.Size = new System.Drawing.Size(31, 13);
            this.lblGameTime.TabIndex = 6;
            this.lblGameTime.Text = "0:0:0";
            this.lblGameTime.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // btnHint
            // 
            this.btnHint.Location = new System.Drawing.Point(386, 634);
            this.btnHint.Name = "btnHint";
            this.btnHint.Size = new System.Drawing.Size(85, 24);
            this.btnHint.TabIndex = 7;
            this.btnHint.Text = "Hint";
            this.btnHint.UseVisualStyleBackColor = true;
            this.btnHint.Click += new System.EventHandler(this.btnHint_Click);
            // 
            // pbarTimeBar
            // 
            this.pbarTimeBar.BackColor = System.Drawing.SystemColors.Control;
            this.pbarTimeBar.ForeColor = System.Drawing.SystemColors.MenuHighlight;
            this.pbarTimeBar.Location = new System.Drawing.Point(12, 601);
            this.pbarTimeBar.Name = "pbarTimeBar";
            this.pbarTimeBar.Size = new System.Drawing.Size(550, 18);
            this.pbarTimeBar.Step = 1;
            this.pbarTimeBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.pbarTimeBar.TabIndex = 8;
            this.pbarTimeBar.Value = 100;
            this.pbarTimeBar.Visible = false;
            this.pbarTimeBar.MouseHover += new System.EventHandler(this.pbarTimeBar_MouseHover);
            // 
            // saveGameDialog
            // 
            this.saveGameDialog.DefaultExt = "xml";
            this.saveGameDialog.Filter = "Sudoku+ Saves|*.xml";
            // 
            // barUpdate
            // 
            this.barUpdate.Tick += new System.EventHandler(this.barUpdate_Tick);
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(574, 675);
            this.Controls.Add(this.pbarTimeBar);
            this.Controls.Add(this.btnHint);
            this.Controls.Add(this.lblGameTime);
            this.Controls.Add(this.pbPause);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.btnCheck);
            this.Controls.Add(this.menuMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuMain;
            this.MaximizeBox = false;
            this.Name = "frmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Sudoku+";
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.Activated += new System.EventHandler(this.frmMain_Activated);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmMain_FormClosed);
            this.menuMain.ResumeLayout(false);
            this.menuMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbPause)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region Attributes

        /// <summary>
        /// Indexed [x, y], where x picks the column and y the row, matching the box Location set in
        /// CreateGrid.
        /// </summary>
        private System.Windows.Forms.TextBox[,] _controlGrid;
        private clsProfile _profile;
        private clsSudokuGame SudokuGame;
        /// <summary>
        /// Also serves as a marker: saving rebuilds the hint grid from boxes whose BackColor equals
        /// this colour, so no other cell may use it.
        /// </summary>
        private System.Drawing.Color hintColour = System.Drawing.Color.LightGoldenrodYellow;

        // Keeps track of the current grid.
        private int[,] _grid;

        // Keeps track of the original starting grid
        private int[,] _originalGrid;

        /// <summary>
        /// Four rows, one per special cell in the order red, blue, green, yellow; columns 0 and 1
        /// hold x and y. A -1 in column 0 marks a destroyed cell. In mode 0 it is replaced by a 4x4
        /// array of zeros when saving.
        /// </summary>
        private int[,] _SCarray;
        /// <summary>
        /// The solution, used by UpdateArcadeGrid to reveal only values that match it.
        /// </summary>
        private int[,] _gridSol;

        /// <summary>
        /// True while code writes into the boxes, so rtbBox_TextChanged ignores those changes. It
        /// starts true so the first fill in a constructor is not scored as player moves.
        /// </summary>
        private bool presetBoxes = true;
        /// <summary>
        /// Elapsed time in mode 0; grows each second and by the hint and check penalties.
        /// </summary>
        private System.TimeSpan gameTime;
        /// <summary>
        /// Remaining time in mode 1; shrinks each second and on wrong entries or hints, grows on
        /// correct entries.
        /// </summary>
        private System.TimeSpan arcadeTime;
        /// <summary>
        /// The full budget in seconds for the current level; the bar shows arcadeTime as a
        /// percentage of it, and arcadeTime is capped at it.
        /// </summary>
        private double totalArcadeTime;

        #endregion

        #region Constructors

        /// <summary>
        /// Boxes must exist before GenerateGrid writes into them, and SudokuGame must exist before
        /// it is asked for a grid. StoreOriginalGrid runs after generation so Clear Puzzle can
        /// return to the given numbers.
        /// </summary>
        public frmMain(clsProfile profile)
        {
            InitializeComponent();

            _profile = profile;

            CreateGrid();

            SudokuGame = new clsSudokuGame();

            GenerateGrid();
            StoreOriginalGrid();

            // From here on, text changes in the boxes are treated as player moves in arcade mode.
            presetBoxes = false;

            if (_profile.GetGameMode() == 0)
            {
                SetupTimer();
            }
            else
            {
                SetupTimeBar(_profile.GetLvl(), false);
                // Special cells are painted after GenerateGrid, whose RecolourGrid call would
                // otherwise overwrite their colours.
                SetupSpecialCells();
            }
        }

        private void SetupSpecialCells()
        {
            // The game picks the four positions; the same array is kept here for repainting and
            // saving.
            _SCarray = SudokuGame.SetupSpecialCells();
            ColorSpecialCells();
        }

        /// <summary>
        /// Unlike the overload taking an array, this does no check for -1 or disabled boxes; it
        /// runs only right after a fresh set is fetched.
        /// </summary>
        private void ColorSpecialCells()
        {
            _controlGrid[_SCarray[0, 0], _SCarray[0, 1]].BackColor = System.Drawing.Color.Red;
            _controlGrid[_SCarray[1, 0], _SCarray[1, 1]].BackColor = System.Drawing.Color.Blue;
            _controlGrid[_SCarray[2, 0], _SCarray[2, 1]].BackColor = System.Drawing.Color.Green;
            _controlGrid[_SCarray[3, 0], _SCarray[3, 1]].BackColor = System.Drawing.Color.Yellow;
        }

        /// <summary>
        /// Rebuilds a saved game: loads the file, builds a profile from the saved player,
        /// difficulty, level and mode, then restores the board in layers.
        /// </summary>
        public frmMain(string filename)
        {
            InitializeComponent();

            CreateGrid();

            SudokuGame = new clsSudokuGame();
            SudokuGame.LoadGame(filename);

            _profile = new clsProfile();
            string errmsg = "";

            // On failure the message is shown but construction goes on with this profile.
            if (!_profile.CreateProfile(SudokuGame.playerName, SudokuGame.difficulty, SudokuGame.level, SudokuGame.gamemode, ref errmsg))
            {
                System.Windows.Forms.MessageBox.Show(errmsg, "Error Creating Profile!", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
            }

            // The saved solution is restored so arcade entries are judged against the same board.
            _gridSol = SudokuGame.gridSol;

            // Order matters: givens first (locked and recoloured), then hints painted over them,
            // then player entries only into boxes still empty.
            LoadStartGrid(SudokuGame.startGrid);
            LoadHints(SudokuGame.hintGrid);
            presetBoxes = false;
            LoadFilledCells(SudokuGame.currentGrid);

            // Splits the saved whole seconds, e.g. 3725 gives hour 3725 / 3600 = 1, minute 3725 %
            // 3600 / 60 = 2, second 3725 % 60 = 5, i.e. 1:02:05.
            int hour = SudokuGame.time / 3600;
            int minute = SudokuGame.time % 3600 / 60;
            int second = SudokuGame.time % 60;

            // In arcade mode the saved seconds are remaining time, and passing true keeps them
            // instead of resetting to the level's full budget; in mode 0 they are elapsed time.
            if (_profile.GetGameMode() == 1)
            {
                SetupSpecialCells(SudokuGame.specialCells);
                arcadeTime = new System.TimeSpan(hour, minute, second);
                SetupTimeBar(_profile.GetLvl(), true);
                lblStatus.Text = "";
            }
            else
            {
                gameTime = new System.TimeSpan(hour, minute, second);
            }
        }

        private void LoadFilledCells(int[,] currentgrid)
        {
            for (int x = 0; x < 9; x++)
            {
                for (int y = 0; y < 9; y++)
                {
                    // Writes a player value only where the box is still empty, so givens and hints
                    // loaded earlier keep their text; zero means an empty cell.
                    if (!(currentgrid[x, y] == 0) & _controlGrid[x, y].Text == "")
                    {
                        _controlGrid[x, y].Text = currentgrid[x, y].ToString();
                    }
                }
            }
        }

        private void SetupSpecialCells(int[,] scells)
        {
            // The game's own array, as on a new game, so that a cell destroyed later shows here.
            _SCarray = scells;

            // A -1 x marks a destroyed cell and is skipped, which also avoids indexing the grid
            // with -1. A disabled box, already filled, keeps its block colour.
            if (!(_SCarray[0, 0] == -1) && _controlGrid[_SCarray[0, 0], _SCarray[0, 1]].Enabled)
                _controlGrid[_SCarray[0, 0], _SCarray[0, 1]].BackColor = System.Drawing.Color.Red;

            if (!(_SCarray[1, 0] == -1) && _controlGrid[_SCarray[1, 0], _SCarray[1, 1]].Enabled)
                _controlGrid[_SCarray[1, 0], _SCarray[1, 1]].BackColor = System.Drawing.Color.Blue;

            if (!(_SCarray[2, 0] == -1) && _controlGrid[_SCarray[2, 0], _SCarray[2, 1]].Enabled)
                _controlGrid[_SCarray[2, 0], _SCarray[2, 1]].BackColor = System.Drawing.Color.Green;

            if (!(_SCarray[3, 0] == -1) && _controlGrid[_SCarray[3, 0], _SCarray[3, 1]].Enabled)
                _controlGrid[_SCarray[3, 0], _SCarray[3, 1]].BackColor = System.Drawing.Color.Yellow;
        }

        private void LoadHints(int[,] hintgrid)
        {
            for (int x = 0; x < 9; x++)
            {
                for (int y = 0; y < 9; y++)
                {
                    // Each non-zero hint becomes a locked box in hintColour, which is what lets a
                    // later save find it again.
                    if (hintgrid[x, y] != 0)
                    {
                        _controlGrid[x, y].Text = hintgrid[x, y].ToString();
                        _controlGrid[x, y].Enabled = false;
                        _controlGrid[x, y].BackColor = hintColour;
                    }
                }
            }
        }

        private void LoadStartGrid(int[,] startgrid)
        {
            for (int x = 0; x < 9; x++)
            {
                for (int y = 0; y < 9; y++)
                {
                    // Non-zero givens are written and locked; zero cells are left untouched.
                    if (startgrid[x, y] != 0)
                    {
                        _controlGrid[x, y].Text = startgrid[x, y].ToString();
                        _controlGrid[x, y].Enabled = false;
                    }
                }
            }

            // Resets every background to the block pattern; it does not change which boxes are
            // enabled.
            RecolourGrid();

            // _grid must be allocated before SaveGrid writes into it, since on this path
            // GenerateGrid never ran. Reading the boxes back here makes _grid and _originalGrid
            // hold just the givens.
            _grid = new int[9, 9];
            SaveGrid();
            StoreOriginalGrid();
        }
        #endregion

        private void NewGame()
        {
            // Keeps the box rewrites during regeneration from being scored as arcade moves.
            presetBoxes = true;

            GenerateGrid();
            StoreOriginalGrid();

            lblStatus.Text = "";

            // Mode 0 restarts the clock at zero; mode 1 resets the budget to the current level's
            // full amount and picks new special cells.
            if (_profile.GetGameMode() == 0)
            {
                SetupTimer();
            }
            else
            {
                SetupTimeBar(_profile.GetLvl(), false);
                SetupSpecialCells();
            }

            presetBoxes = false;

            lblStatus.Text = "";
        }

        #region Subroutines
        private void CreateGrid()
        {
            // Builds 81 boxes, each 63 pixels square, shifted down 30 pixels to clear the menu
            // strip. For example box x = 2, y = 4 sits at (126, 282).
            _controlGrid = new System.Windows.Forms.TextBox[9, 9];

            for (int x = 0; x < 9; x++)
            {
                for (int y = 0; y < 9; y++)
                {
                    // Create textboxes.
                    System.Windows.Forms.TextBox rtbNewTextBox = new System.Windows.Forms.TextBox();

                    // Set textbox attributes.
                    rtbNewTextBox.Location = new System.Drawing.Point(x * 63, y * 63 + 30);
                    // Capping MaximumSize keeps the single-line box from growing past its 63-pixel
                    // cell with the 40-point font.
                    rtbNewTextBox.Size = rtbNewTextBox.MaximumSize = new System.Drawing.Size(63, 63);
                    rtbNewTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
                    rtbNewTextBox.Font = new System.Drawing.Font("Lucida Bright", 40, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
                    rtbNewTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;

                    // Create a context menu.
                    System.Windows.Forms.ContextMenu contextMenu = new System.Windows.Forms.ContextMenu();
                    // Each box gets its own menu listing 1 to 9, so the right-clicked box can be
                    // found from the menu.
                    rtbNewTextBox.ContextMenu = contextMenu;

                    // Add the context menu items.
                    for (int z = 1; z < 10; z++)
                    {
                        System.Windows.Forms.MenuItem mnuItem = new System.Windows.Forms.MenuItem();
                        mnuItem.Text = z.ToString();
                        contextMenu.MenuItems.Add(mnuItem);
                        // All 81 x 9 items share one handler, which works out the target box from
                        // the menu it belongs to.
                        mnuItem.Click += mnuItemNumber_Click;
                    }

                    // Add event.
                    rtbNewTextBox.KeyPress += rtbBox_KeyPress;
                    rtbNewTextBox.TextChanged += rtbBox_TextChanged;
                    rtbNewTextBox.MouseHover += rtbBox_MouseHover;

                    // The boxes are added after the designer's controls, which is why pbPause
                    // needs BringToFront to cover them.
                    this.Controls.Add(rtbNewTextBox);

                    // Encodes the position as x * 10 + y, e.g. 24 for x = 2, y = 4;
                    // rtbBox_TextChanged decodes it with / 10 and % 10, which works because both
                    // values are below 10.
                    rtbNewTextBox.Tag = x * 10 + y;
                    _controlGrid[x, y] = rtbNewTextBox;
                }
            }
        }

        // Triggers when a the context menu is clicked.
        private void mnuItemNumber_Click(object sender, EventArgs e)
        {
            // Walks from the clicked item to its ContextMenu and then to SourceControl, the box
            // that was right-clicked.
            System.Windows.Forms.MenuItem mnuItem = (System.Windows.Forms.MenuItem)sender;
            System.Windows.Forms.ContextMenu contextMenu = (System.Windows.Forms.ContextMenu)mnuItem.Parent;
            System.Windows.Forms.TextBox rtbBox = (System.Windows.Forms.TextBox)contextMenu.SourceControl;
            // Setting Text raises TextChanged just like typing, so a menu choice is scored the
            // same way in arcade mode.
            rtbBox.Text = mnuItem.Text;
        }

        private void GenerateGrid()
        {
            // Generates a new grid.
            _grid = SudokuGame.GenerateGrid(_profile.GetDifficulty());
            // Fetched right after generation so the solution matches the new board.
            _gridSol = SudokuGame.GetSol();
            RecolourGrid();
            // With true, non-zero givens are locked and every other box is cleared and re-enabled,
            // wiping the previous game.
            UpdateGrid(_grid, true);
        }

        // Recolour grid (used in regenerating/loading a grid).
        private void RecolourGrid()
        {

            for (int x = 0; x < 9; x++)
            {
                for (int y = 0; y < 9; y++)
                {
                    // Selects the four corner 3x3 blocks and the centre block for pink, giving a
                    // checkerboard of blocks. For example x = 4, y = 1 lies in the top middle
                    // block and stays white. getBoxColor returns 0 for exactly these five blocks.
                    if (x <= 2 & y <= 2 || (x >= 6 & y <= 2) || (x >= 6 & y >= 6) || (x <= 2 & y >= 6) || (x >= 3 & x <= 5 & y >= 3 & y <= 5))
                    {
                        _controlGrid[x, y].BackColor = System.Drawing.Color.Pink;
                    }
                    else
                    {
                        _controlGrid[x, y].BackColor = System.Drawing.Color.White;
                    }
                }
            }

        }

        /// <summary>
        /// Store the original grid to revert to.
        /// </summary>
        /// 
        private void StoreOriginalGrid()
        {
            // A fresh array is filled element by element, so later writes to _grid leave this copy
            // unchanged.
            _originalGrid = new int[9, 9];

            for (int x = 0; x < 9; x++)
            {
                for (int y = 0; y < 9; y++)
                {
                    _originalGrid[x, y] = _grid[x, y];
                }
            }
        }

        private void ResetGrid()
        {
            // This sub just resets the grid to the original state it was in.
            UpdateGrid(_originalGrid, true);
            RecolourGrid();
            // RecolourGrid has just wiped the special colours, so surviving special cells are
            // painted again.
            if (_profile.GetGameMode() != 0)
            {
                // Passes over destroyed cells, which hold -1.
                SetupSpecialCells(_SCarray);
            }
            lblStatus.Text = "";
        }

        private int CheckGrid()
        {
            // This function will accept data from all the textboxes,
            // convert it to a 2D int array and pass it to the Sudoku control
            // to be checked. The number of errors will be returned.
            SaveGrid();
            // Reads the boxes first so the game sees the player's current entries; the count
            // drives the message in btnCheck_Click.
            return SudokuGame.CheckGrid(_grid);
        }

        private void GetHint()
        {
            // The game needs the current entries to choose a cell to reveal.
            SaveGrid();
            _grid = SudokuGame.GetHint(_grid);

            // With false, every non-zero value is written without locking, and then only the
            // hinted cell is locked and coloured.
            UpdateGrid(_grid, false);

            // A hint costs 10 s either way: added to elapsed time in mode 0, taken from remaining
            // time in mode 1.
            if (_profile.GetGameMode() == 0)
            {
                gameTime += new System.TimeSpan(0, 0, 10);
                lblStatus.Text = "Hint provided! 10s added to game time!";
            }
            else
            {
                arcadeTime -= new System.TimeSpan(0, 0, 10);
                lblStatus.Text = "Hint provided! 10s subtracted to game time!";
            }

            // A hint can fill the last cell, so arcade mode checks for a finished board here too.
            if (_profile.GetGameMode() == 1)
            {
                if (SudokuGame.CheckArcadeVictory(_grid)) ArcadeVictory();
            }
        }

        private void UpdateGrid(int[,] updateGrid, bool isFirstUpdate)
        {
            presetBoxes = true;
            for (int x = 0; x < 9; x++)
            {
                for (int y = 0; y < 9; y++)
                {
                    // Three cases: a first fill locks non-zero cells; a later fill only writes
                    // non-zero cells; a zero always clears and unlocks its box.
                    if (!(updateGrid[x, y] == 0) & isFirstUpdate)
                    {
                        _controlGrid[x, y].Text = updateGrid[x, y].ToString();
                        _controlGrid[x, y].Enabled = false;
                    }
                    else if (!(updateGrid[x, y] == 0) & !isFirstUpdate)
                    {
                        _controlGrid[x, y].Text = updateGrid[x, y].ToString();
                    }
                    else
                    {
                        _controlGrid[x, y].Text = "";
                        _controlGrid[x, y].Enabled = true;
                    }
                }
            }

            // The game reports the cell it just revealed, which gets hintColour so saving can
            // recognise it.
            if (!isFirstUpdate)
            {
                int x = SudokuGame.getHintCoord("x");
                int y = SudokuGame.getHintCoord("y");

                _controlGrid[x, y].BackColor = hintColour;
                _controlGrid[x, y].Enabled = false;
            }

            presetBoxes = false;
        }

        private void UpdateArcadeGrid(int[,] updateArcadeGrid)
        {
            presetBoxes = true;
            for (int x = 0; x < 9; x++)
            {
                for (int y = 0; y < 9; y++)
                {
                    // Only values matching the solution are written and locked; wrong or empty
                    // entries stay as they are.
                    if (!(updateArcadeGrid[x, y] == 0) & (updateArcadeGrid[x, y] == _gridSol[x, y]))
                    {
                        _controlGrid[x, y].Text = updateArcadeGrid[x, y].ToString();
                        _controlGrid[x, y].Enabled = false;
                    }
                }
            }
            presetBoxes = false;
        }

        private void SaveGrid()
        {
            for (int x = 0; x < 9; x++)
            {
                for (int y = 0; y < 9; y++)
                {
                    int val;

                    // An empty box counts as 0; other text goes through Convert.ToInt32, which the
                    // KeyPress filter and the 1 to 9 menu keep to a single digit.
                    if (_controlGrid[x, y].Text == "")
                        val = 0;
                    else
                        val = Convert.ToInt32(_controlGrid[x, y].Text);

                    // Writes into the existing _grid, so _grid must have been allocated first.
                    _grid[x, y] = val;
                }
            }
        }

        private void PauseGame()
        {
            // Only gameTimer stops; barUpdate keeps redrawing, but the time it shows no longer
            // changes.
            gameTimer.Stop();
            // pbPause is resized in frmMain_Load to cover the board, hiding it while paused.
            pbPause.Visible = true; pbPause.BringToFront();
            pauseToolStripMenuItem.Text = "Resume";

            // In arcade mode btnCheck works as the pause button, and its text is what
            // btnCheck_Click tests to choose pause or resume.
            if (_profile.GetGameMode() == 1)
            {
                btnCheck.Text = "Resume";
            }
        }

        private void ResumeGame()
        {
            gameTimer.Start();
            pbPause.Visible = false; pbPause.BringToFront();
            pauseToolStripMenuItem.Text = "Pause";
            if (_profile.GetGameMode() == 1)
            {
                btnCheck.Text = "Pause";
            }
        }

        private void SetupTimer()
        {
            gameTime = new System.TimeSpan(0, 0, 0);
            // No padding is applied, so 5 minutes 7 seconds shows as 0:5:7.
            lblGameTime.Text = gameTime.Hours.ToString() + ":" + gameTime.Minutes.ToString() + ":" + gameTime.Seconds.ToString();

            gameTimer.Start();
            lblStatus.Text = "";
        }

        private void SetupTimeBar(int currentLevel, bool isLoadedGame)
        {
            // Budgets in seconds: levels 1 to 5 run 200 down to 120 in steps of 20; levels 6 to 15
            // run 200 down to 110 in steps of 10; from level 16 it is 200 less 5 per level, e.g.
            // 180 at level 20. The jumps at 6 and 16 match the Medium and Hard steps in
            // ArcadeVictory.
            if (currentLevel <= 5)
            {
                totalArcadeTime = 200 - (currentLevel - 1) * 20;
            }
            else if (currentLevel <= 15)
            {
                totalArcadeTime = 250 - (currentLevel - 1) * 10;
            }
            else
            {
                totalArcadeTime = 275 - (currentLevel - 1) * 5;
            }

            // A loaded game keeps its saved remaining time.
            if (!isLoadedGame) arcadeTime = new System.TimeSpan(0, 0, (int)totalArcadeTime);
            pbarTimeBar.Visible = true;
            pbarTimeBar.Value = 100;
            // Arcade mode shows the bar in place of the clock label.
            lblGameTime.Visible = false;
            gameTimer.Start();
        }

        #endregion

        private void rtbBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // This subroutine will handle pressing any key on the 'rtbBox' controls.

            // Cast back the object into a textbox.
            System.Windows.Forms.TextBox theBox = (System.Windows.Forms.TextBox)sender;

            // Check for invalid characters (i.e. non digit characters).
            char[] allowableChars = new char[] { '1', '2', '3', '4', '5', '6', '7', '8', '9' };
            bool allowCharacter = false;
            // Any of the nine digits sets allowCharacter; every other key, Backspace and Delete
            // included, is ignored.
            for (int i = 0; i < 9; i++)
            {
                if (e.KeyChar == allowableChars[i])
                {
                    allowCharacter = true;
                }
            }

            if (allowCharacter)
            {
                // Replaces the whole text instead of appending, so a box always holds one digit;
                // this raises TextChanged.
                theBox.Text = e.KeyChar.ToString();
            }

            // Every key is marked handled, so the TextBox never inserts a character itself.
            e.Handled = true;
        }

        private void rtbBox_TextChanged(object sender, System.EventArgs e)
        {
            try
            {
                // Only arcade mode judges entries as they are made; mode 0 waits for Check.
                if (_profile.GetGameMode() == 1)
                {
                    System.Windows.Forms.TextBox theBox = (System.Windows.Forms.TextBox)sender;

                    int x = (int)theBox.Tag / 10;
                    int y = (int)theBox.Tag % 10;

                    // Skips writes made by code, such as fills, clears and hints.
                    if (!presetBoxes)
                    {
                        // Reads the boxes so _grid includes the digit just entered.
                        SaveGrid();

                        // An empty box makes Convert.ToInt32 throw; that and any other exception
                        // here is dropped by the empty catch, leaving the board and time
                        // unchanged.
                        if (SudokuGame.IsCellCorrect(x, y, Convert.ToInt32(theBox.Text)))
                        {
                            // Correct cell was filled
                            if (SudokuGame.IsSpecialCell(x, y))
                            {
                                // The game works out which cells the special cell clears, and
                                // UpdateArcadeGrid reveals and locks those that match the
                                // solution.
                                UpdateArcadeGrid(SudokuGame.ArcadeCheckGrid(_grid, x, y, Convert.ToInt32(theBox.Text)));
                                for (int i = 0; i < 9; i++)
                                {
                                    for (int j = 0; j < 9; j++)
                                    {
                                        // Any box still in a special colour that has now been
                                        // locked lost its special role, so it goes back to its
                                        // block colour.
                                        if (_controlGrid[i, j].BackColor == System.Drawing.Color.Red || _controlGrid[i, j].BackColor == System.Drawing.Color.Blue || _controlGrid[i, j].BackColor == System.Drawing.Color.Green || _controlGrid[i, j].BackColor == System.Drawing.Color.Yellow)
                                        {
                                            if (!_controlGrid[i, j].Enabled)
                                            {
                                                if (getBoxColor(i, j) == 0) _controlGrid[i, j].BackColor = System.Drawing.Color.Pink;
                                                else _controlGrid[i, j].BackColor = System.Drawing.Color.White;
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                UpdateArcadeGrid(_grid);
                            }
                            lblStatus.Text = "Keep it up! But don't stop...";
                            // A correct entry earns 10 s; barUpdate_Tick caps the total at the
                            // level budget.
                            arcadeTime += new System.TimeSpan(0, 0, 10);
                        }
                        else
                        {
                            // Incorrect cell filled.
                            if (SudokuGame.IsSpecialCell(x, y))
                            {
                                // special cell
                                if (getBoxColor(x, y) == 0) _controlGrid[x, y].BackColor = System.Drawing.Color.Pink;
                                else _controlGrid[x, y].BackColor = System.Drawing.Color.White;
                                // The colour is reset first so the box no longer looks special
                                // once the game marks it destroyed.
                                SudokuGame.destroySpecialCell(x, y);
                                lblStatus.Text = "Special Cell destroyed!";
                            }
                            else
                            {
                                lblStatus.Text = "Incorrectly filled. Try again!";
                            }
                            // A wrong entry costs 5 s, special cell or not.
                            arcadeTime -= new System.TimeSpan(0, 0, 5);
                        }
                        // Checked after every judged entry, right or wrong.
                        if (SudokuGame.CheckArcadeVictory(_grid)) ArcadeVictory();
                    }
                }
            }
            catch
            {
            }
        }


        // Colors a box based on its location, since Sudoku grids are such.
        private int getBoxColor(int x, int y)
        {
            // Maps a cell to its 3x3 block and returns 0 (pink) for the corner and centre blocks,
            // 1 (white) for the rest. For example x = 4, y = 7 gives block (1, 2) and 1; x = 7, y
            // = 1 gives block (2, 0) and 0.
            int row = x / 3;
            int column = y / 3;

            if (row != column && (row != 0 || column != 2) && (row != 2 || column != 0))
            {
                return 1;
            }
            return 0;

        }


        private void ArcadeVictory()
        {
            int currentLevel = _profile.GetLvl();
            // Difficulty follows the new level: Hard from 16, Medium from 6, Easy below.
            _profile.SetLvl(currentLevel + 1);
            if (_profile.GetLvl() >= 16) _profile.SetDifficuty("Hard");
            else if (_profile.GetLvl() >= 6) _profile.SetDifficuty("Medium");
            else _profile.SetDifficuty("Easy");
            // Both timers stop while the message box is open so no time drains while it waits.
            barUpdate.Stop();
            gameTimer.Stop();
            System.Windows.Forms.MessageBox.Show("Well done! Let's go to the next level!", "Congratulations!");
            barUpdate.Start();
            gameTimer.Start();
            Text = "Sudoku+ [" + _profile.GetName() + "] - Level " + _profile.GetLvl();

            // Builds the next board; SetupTimeBar there gives the new level's full budget.
            NewGame();
        }

        private void frmMain_Load(object sender, EventArgs e)
        {
            // The path is relative to the working directory; Image.FromFile throws if the file is
            // missing, and this call is not inside the try below.
            this.BackgroundImage = System.Drawing.Image.FromFile("data/bg.jpg");
            this.Size = new System.Drawing.Size(575, 700);

            if (_profile.GetGameMode() == 0)
            {
                Text = this.Text + " [" + _profile.GetName() + "] - " + _profile.GetDifficulty();
            }
            else
            {
                Text = this.Text + " [" + _profile.GetName() + "] - Level " + _profile.GetLvl();
                // In arcade mode the Check menu item is disabled and btnCheck becomes the pause
                // button.
                checkToolStripMenuItem.Enabled = false;
                btnCheck.Text = "Pause";
            }

            // Starts both timers; for a loaded mode 0 game this is what starts the clock, since
            // SetupTimer is not called there.
            barUpdate.Enabled = true;
            gameTimer.Enabled = true;

            try
            {
                pbPause.Image = System.Drawing.Image.FromFile("Data/pause.jpg");
                // The pause image is resized to cover the whole area below the menu.
                pbPause.Location = new System.Drawing.Point(0, 25);
                pbPause.Size = new System.Drawing.Size(580, 650);
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show("Cannot load pause image! Program will terminate. Ensure data/pause.jpg is available!", "Error!");
                // Closing raises FormClosed, which ends the application.
                Close();
            }

        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }
        private void howToPlayToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Pausing first keeps time from running while the dialog is open; when it closes the
            // form is activated again and Activated resumes the game.
            PauseGame();

            frmHelp helpForm;
            if (_profile.GetGameMode() == 0)
                helpForm = new frmHelp(0);
            else
                helpForm = new frmHelp(1);

            helpForm.ShowDialog();
            helpForm.Dispose();
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same pause and resume-on-activation pattern as the help dialog.
            PauseGame();
            frmAbout aboutForm = new frmAbout();
            aboutForm.ShowDialog();
            aboutForm.Dispose();
        }
        private void frmMain_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            // Closing this form ends the whole application, while Exit to Menu only hides it.
            System.Windows.Forms.Application.Exit();
        }

        private void btnCheck_Click(object sender, EventArgs e)
        {
            if (_profile.GetGameMode() == 0)
            {
                int errorCount = CheckGrid();
                // Any count above one is reported as a number, exactly one gets its own message,
                // and zero means the board is complete.
                if (errorCount > 1)
                {
                    lblStatus.Text = "There are " + errorCount + " errors";
                }
                else if (errorCount == 1)
                {
                    lblStatus.Text = "There is one error!";
                }
                else
                {
                    gameTimer.Stop();
                    barUpdate.Stop();
                    lblStatus.Text = "Completed!";
                    // Passes the elapsed time to the Hall of Fame dialog, then hides this form.
                    frmHallofFame hofForm = new frmHallofFame(gameTime, 0, _profile, 0);
                    hofForm.ShowDialog();
                    hofForm.Dispose();
                    Hide();
                }

                // Runs after all three branches, completion included, so the status reads e.g.
                // "There is one error!. 5s added to game time."
                gameTime += new System.TimeSpan(0, 0, 5);
                lblStatus.Text += ". 5s added to game time.";
            }
            else
            {
                // In arcade mode this button toggles pause, choosing by its own text.
                if (btnCheck.Text == "Pause")
                {
                    PauseGame();
                }
                else
                {
                    ResumeGame();
                }
                // Keeps the button above the pause image so it can still be clicked to resume.
                btnCheck.BringToFront();
            }
        }

        private void pauseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The menu text tracks the state, being set by PauseGame and ResumeGame.
            if (pauseToolStripMenuItem.Text == "Pause")
            {
                PauseGame();
            }
            else
            {
                ResumeGame();
            }
        }

        private void frmMain_Activated(object sender, EventArgs e)
        {
            // Every activation resumes, including the return from dialogs opened after PauseGame.
            ResumeGame();
        }

        private void gameTimer_Tick(object sender, EventArgs e)
        {
            System.TimeSpan tick = new System.TimeSpan(0, 0, 1);

            if (_profile.GetGameMode() == 0)
            {
                gameTime += tick;
            }
            else
            {
                arcadeTime -= tick;
            }
        }

        private void clearPuzzleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Resumes first so a cleared board is not left hidden behind the pause image.
            ResumeGame();
            ResetGrid();
        }

        private void newGameToolStripMenuItem_Click(object sender, EventArgs e)
        {

            if (_profile.GetGameMode() == 1)
            {
                // A new arcade game always starts again at level 1, which is played on Easy.
                _profile.SetLvl(1);
                _profile.SetDifficuty("Easy");
                // The title is rebuilt in full, since frmMain_Load only appended to it.
                Text = "Sudoku+ [" + _profile.GetName() + "] - Level " + _profile.GetLvl();
            }

            // In mode 0 the profile's difficulty is kept.
            NewGame();

        }

        private void exitToMenuToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Stops both timers and only hides the form; the game state stays in this instance.
            gameTimer.Stop();
            barUpdate.Stop();
            Hide();
        }

        private void btnHint_Click(object sender, EventArgs e)
        {
            GetHint();
        }

        private void saveGameToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Time stops while the file dialog is open.
            PauseGame();

            saveGameDialog.Filter = "Sudoku+ Save|*.xml|All Files|*.*";
            saveGameDialog.Title = "Save Sudoku+ Game";
            saveGameDialog.InitialDirectory = System.Windows.Forms.Application.StartupPath + "\\Saves\\";
            saveGameDialog.RestoreDirectory = true;
            System.Windows.Forms.DialogResult dialogResult = saveGameDialog.ShowDialog();

            int[,] hintGrid = new int[9, 9];

            for (int i = 0; i < 9; i++)
            {
                for (int j = 0; j < 9; j++)
                {
                    // Hint cells are found by their colour, a box in hintColour saving its digit
                    // and every other box saving 0.
                    if (_controlGrid[i, j].BackColor == hintColour)
                        hintGrid[i, j] = Convert.ToInt32(_controlGrid[i, j].Text);
                    else
                        hintGrid[i, j] = 0;
                }
            }
            

            // Nothing is written unless the dialog returns OK with a file name.
            if (dialogResult == System.Windows.Forms.DialogResult.OK && saveGameDialog.FileName != "")
            {
                if (_profile.GetGameMode() == 0)
                {
                    SaveGrid();
                    // Mode 0 has no special cells, so a 4x4 array of zeros is saved along with
                    // level 0.
                    _SCarray = new int[4, 4];
                    for (int g = 0; g < 4; g++)
                    {
                        for (int h = 0; h < 4; h++)
                            _SCarray[g, h] = 0;
                    }
                    SudokuGame.SaveGame(saveGameDialog.FileName, _profile.GetName(), 0, (int)gameTime.TotalSeconds, _grid, _originalGrid, hintGrid, _SCarray, _profile.GetDifficulty(), 0);
                }
                else
                {
                    SaveGrid();
                    // Arcade mode saves remaining seconds, truncated to whole seconds, with the
                    // special cells and current level.
                    SudokuGame.SaveGame(saveGameDialog.FileName, _profile.GetName(), 1, (int)arcadeTime.TotalSeconds, _grid, _originalGrid, hintGrid, _SCarray, _profile.GetDifficulty(), _profile.GetLvl());
                }

            }

        }

        private void barUpdate_Tick(object sender, EventArgs e)
        {
            if (_profile.GetGameMode() == 0)
            {
                lblGameTime.Text = gameTime.Hours.ToString() + ":" + gameTime.Minutes.ToString() + ":" + gameTime.Seconds.ToString();
            }
            else
            {
                // Remaining time as a percentage of the budget, truncated; e.g. 90 s of 120 gives
                // 75.
                int timeValue = (int)((arcadeTime.TotalSeconds / totalArcadeTime) * 100);
                if (timeValue >= 100)
                {
                    pbarTimeBar.Value = 100;
                    // Rewards can push remaining time past the budget; it is cut back to the
                    // budget so the bar never shows more than 100.
                    if (arcadeTime.TotalSeconds > totalArcadeTime)
                    {
                        arcadeTime = new System.TimeSpan(0, 0, (int)totalArcadeTime);
                    }
                }
                else if (timeValue > 0)
                    pbarTimeBar.Value = timeValue;
                else
                    pbarTimeBar.Value = 0;

                // Both conditions must hold, so a truncated 0 with time still left, e.g. 0.5 s of
                // 120, does not end the game.
                if (arcadeTime.TotalSeconds <= 0 && pbarTimeBar.Value == 0)
                {
                    barUpdate.Stop();
                    gameTimer.Stop();
                    lblStatus.Text = "Time's up!";
                    // Ends the run with the level reached, then hides this form.
                    frmHallofFame hofForm = new frmHallofFame(gameTime, _profile.GetLvl(), _profile, 2);
                    hofForm.ShowDialog();
                    hofForm.Dispose();
                    Hide();
                }
            }
        }

        private void pbarTimeBar_MouseHover(object sender, EventArgs e)
        {
            // Set on hover so the tip shows the remaining seconds at that moment.
            toolTip1.SetToolTip(pbarTimeBar, arcadeTime.TotalSeconds.ToString() + "s");
        }

        private void rtbBox_MouseHover(object sender, EventArgs e)
        {
            System.Windows.Forms.TextBox theBox = (System.Windows.Forms.TextBox)sender;
            // Only the four special colours set a tip; boxes of other colours keep whatever tip
            // they had before.
            if (theBox.BackColor == System.Drawing.Color.Red)
            {
                toolTip1.SetToolTip(theBox, "Red Special Cell: Clear it correctly to clear a whole box!");
            }

            else if (theBox.BackColor == System.Drawing.Color.Blue)
            {
                toolTip1.SetToolTip(theBox, "Blue Special Cell: Clear it correctly to clear a whole row!");
            }
            else if (theBox.BackColor == System.Drawing.Color.Green)
            {
                toolTip1.SetToolTip(theBox, "Green Special Cell: Clear it correctly to clear a whole column!");
            }
            else if (theBox.BackColor == System.Drawing.Color.Yellow)
            {
                toolTip1.SetToolTip(theBox, "Yellow Special Cell: Clear it correctly to all cells of the same digit!");
            }
        }

    }
}
