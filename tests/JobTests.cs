/*
 * Drives the program through its real windows. Each test builds a menu or a game window and runs
 * its handlers by reflection through the GameTest helpers. Answer deals with every window that
 * opens meanwhile, while the tests assert on private fields, on control text and on the XML files
 * written into the test's own folder. Tests whose Exit quits the application run their message
 * loop on a separate STA thread through OnOwnThread. Answers must match the windows in the order
 * they open, and an Answer nested inside an answer handles the windows of its own action.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using Xunit;
using Timer = System.Windows.Forms.Timer;

namespace sudokuplus.Tests
{
    /// <summary>
    /// One test a job of shared/JOBS.md, through the windows as the program joins them.
    /// </summary>
    public class JobTests : GameTest
    {
        /// <summary>
        /// Runs a program's loop on a thread of its own, as the program has, so that the quit
        /// message that ends it stays there.
        /// </summary>
        private static void OnOwnThread(Action run)
        {
            // Set on the worker thread and read only after Join, which makes the write visible
            // here.
            Exception error = null;
            Thread thread = new Thread(() =>
            {
                try
                {
                    run();
                }
                catch (Exception e)
                {
                    error = e;
                }
            });
            // Windows Forms needs a single-threaded apartment for its windows and common dialogs.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            // Rethrows the thread's exception on the test thread with its first stack trace, so an
            // Assert failure inside run fails the test as usual.
            if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
        }

        [Fact]
        public void Start_opens_the_menu_and_its_Exit_ends_the_program()
        {
            // Main is private and static, so it is found by name with non-public binding flags.
            MethodInfo main = typeof(frmMenu).Assembly.GetType("sudokuplus.Program").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
            // The menu that Main shows is the only window answered. Its Exit has to end Main's
            // loop for Invoke, and so the thread, to return.
            OnOwnThread(() => Answer(() => main.Invoke(null, null), menu =>
            {
                Assert.IsType<frmMenu>(menu);
                Click(menu, "btnExit_Click");
            }));
        }

        [Fact]
        public void Exit_in_the_game_window_ends_the_program()
        {
            // Under Mono an Exit that a timer sends from a dialog inside Program.Main's loop
            // leaves that loop running, so the game window runs the loop itself here, beside
            // the menu hidden as while a game is played.
            OnOwnThread(() =>
            {
                // The menu is built and hidden first, so that the last assertion can check that an
                // Exit in the game also disposes it.
                frmMenu menu = Menu("Tess", "rbClassic");
                menu.Hide();
                frmMain game = new frmMain(Profile(0, "Easy"));
                // Application.Run shows the game window itself, so the one window answered is the
                // game, where Exit is clicked.
                Answer(() => Application.Run(game), form => Click(form, "exitToolStripMenuItem_Click"));
                Assert.True(menu.IsDisposed);
            });
        }

        [Fact]
        public void New_classic_game_from_the_menu_shows_its_puzzle_and_Exit_to_Menu_comes_back()
        {
            frmMenu menu = Menu("Ann", "rbMedium");
            // btnNewGame_Click blocks in ShowDialog, so the game window is checked inside its
            // answer while it is still open.
            Answer(() => Click(menu, "btnNewGame_Click"), form =>
            {
                frmMain game = (frmMain)form;
                TextBox[,] cells = Cells(game);
                Assert.Equal("Sudoku+ [Ann] - Medium", game.Text);
                // A Medium puzzle is expected to leave 40 of the 81 cells empty.
                Assert.Equal(40, All().Count(c => cells[c[0], c[1]].Text == ""));
                // Every given digit has to match the solution grid at the same place.
                Assert.All(All().Where(c => cells[c[0], c[1]].Text != ""), c => Assert.Equal(Sol(game)[c[0], c[1]].ToString(), cells[c[0], c[1]].Text));
                Assert.True(Get<Timer>(game, "gameTimer").Enabled);
                Click(game, "exitToMenuToolStripMenuItem_Click");
            });
            // After the game hides itself, PlayGame has to have enabled and shown the menu again.
            Assert.True(menu.Visible && menu.Enabled);
        }

        [Fact]
        public void An_empty_name_is_refused_with_a_message_and_opens_no_game()
        {
            // An empty name is refused, so the message box is the only window. A game window would
            // have no answer left and would fail the test.
            frmMenu menu = Menu("", "rbEasy");
            Answer(() => Click(menu, "btnNewGame_Click"), message =>
            {
                Assert.Equal("Error Creating Profile!", message.Text);
                message.Close();
            });
        }

        [Fact]
        public void A_digit_typed_into_a_cell_stands_and_other_keys_change_nothing()
        {
            frmMain game = Game(0);
            int[] c = All().First(p => Cells(game)[p[0], p[1]].Text == "");
            TextBox cell = Cells(game)[c[0], c[1]];
            Type(game, c[0], c[1], 7);
            Assert.Equal("7", cell.Text);
            // A letter, zero, a space and backspace each have to be marked handled, so none of
            // them changes the 7.
            foreach (char key in "a0 \b")
            {
                KeyPressEventArgs press = new KeyPressEventArgs(key);
                Call(game, "rtbBox_KeyPress", cell, press);
                Assert.True(press.Handled);
            }
            Assert.Equal("7", cell.Text);
        }

        [Fact]
        public void Check_counts_the_errors_adds_5s_and_a_solved_grid_goes_to_the_Hall_of_Fame()
        {
            frmMain game = Game(0);
            Label status = Get<Label>(game, "lblStatus");
            Click(game, "btnCheck_Click");
            // A new Easy grid is expected to hold 30 empty cells, each counted as an error. Check
            // takes gameTime from zero to exactly 5s.
            Assert.Equal("There are 30 errors. 5s added to game time.", status.Text);
            Assert.Equal(TimeSpan.FromSeconds(5), Get<TimeSpan>(game, "gameTime"));

            // Fill leaves one open cell unsolved, so the next Check reports one error and adds
            // another 5s.
            Fill(game, 1);
            Click(game, "btnCheck_Click");
            Assert.Equal("There is one error!. 5s added to game time.", status.Text);

            Fill(game, 0);
            // The two Checks so far gave 10s. The third finds no errors and ends the game, so the
            // Easy tab shows 0:0:10 as hours, minutes and seconds.
            Answer(() => Click(game, "btnCheck_Click"), hof =>
            {
                Assert.Equal(0, Get<TabControl>(hof, "tabHighScore").SelectedIndex);
                Assert.Equal("1. Tess : 0:0:10", Get<ListBox>(hof, "lblEasy").Items[0]);
                hof.Close();
            });
            Assert.StartsWith("Completed!", status.Text);
            // A solved classic game hides its window, which is how a game started from the menu
            // returns to it.
            Assert.False(game.Visible);
            // The result lands in this test's own copy of data/halloffame.xml.
            Assert.Equal("Tess", XDocument.Load("data/halloffame.xml").Root.Element("easy").Element("entry").Element("name").Value);
        }

        [Fact]
        public void Hint_fills_one_cell_with_its_digit_and_adds_10s_in_classic_or_takes_10s_in_arcade()
        {
            // The same steps run for classic (0) and arcade (1); only the clock field and the sign
            // of the 10s change.
            foreach (int mode in new[] { 0, 1 })
            {
                frmMain game = Game(mode);
                TextBox[,] cells = Cells(game);
                string clock = mode == 0 ? "gameTime" : "arcadeTime";
                string[] before = All().Select(c => cells[c[0], c[1]].Text).ToArray();
                TimeSpan time = Get<TimeSpan>(game, clock);

                Click(game, "btnHint_Click");

                // Compares each cell with the snapshot by position, since All yields the cells in
                // the same order each time.
                int[][] changed = All().Where((c, i) => cells[c[0], c[1]].Text != before[i]).ToArray();
                Assert.Single(changed);
                TextBox hinted = cells[changed[0][0], changed[0][1]];
                Assert.Equal(Sol(game)[changed[0][0], changed[0][1]].ToString(), hinted.Text);
                Assert.Equal(Color.LightGoldenrodYellow, hinted.BackColor);
                Assert.False(hinted.Enabled);
                // Classic adds 10s to the elapsed time; arcade takes 10s off the remaining time.
                Assert.Equal(time + TimeSpan.FromSeconds(mode == 0 ? 10 : -10), Get<TimeSpan>(game, clock));
            }
        }

        [Fact]
        public void Pause_stops_the_clock_and_covers_the_grid_and_Resume_undoes_it()
        {
            frmMain game = Game(0);
            Timer clock = Get<Timer>(game, "gameTimer");
            PictureBox cover = Get<PictureBox>(game, "pbPause");
            // The same handler both pauses and resumes, and the cover has to carry an image while
            // it shows.
            Click(game, "pauseToolStripMenuItem_Click");
            Assert.False(clock.Enabled);
            Assert.True(cover.Visible);
            Assert.NotNull(cover.Image);
            Click(game, "pauseToolStripMenuItem_Click");
            Assert.True(clock.Enabled);
            Assert.False(cover.Visible);

            frmMain arcade = Game(1);
            // In arcade the Check button serves as Pause, and its text toggles between Pause and
            // Resume.
            Button pause = Get<Button>(arcade, "btnCheck");
            Assert.Equal("Pause", pause.Text);
            Click(arcade, "btnCheck_Click");
            Assert.Equal("Resume", pause.Text);
            Assert.False(Get<Timer>(arcade, "gameTimer").Enabled);
            Click(arcade, "btnCheck_Click");
            Assert.Equal("Pause", pause.Text);
        }

        [Fact]
        public void Clear_puzzle_gives_back_the_start_grid_and_the_special_cells_left_after_one_is_destroyed()
        {
            frmMain game = Game(1);
            TextBox[,] cells = Cells(game);
            int[,] special = Get<int[,]>(game, "_SCarray");
            int x = special[0, 0], y = special[0, 1];
            // Sol % 9 + 1 is always a wrong digit that is still 1 to 9: 9 becomes 1 and 4 becomes
            // 5.
            Type(game, x, y, Sol(game)[x, y] % 9 + 1);
            Assert.Equal("Special Cell destroyed!", Get<Label>(game, "lblStatus").Text);

            // Clear Puzzle has to restore the start grid, while the red cell, destroyed above,
            // stays plain and the other three keep their colours.
            Click(game, "clearPuzzleToolStripMenuItem_Click");

            int[,] start = Get<int[,]>(game, "_originalGrid");
            Assert.All(All(), c => Assert.Equal(start[c[0], c[1]] == 0 ? "" : start[c[0], c[1]].ToString(), cells[c[0], c[1]].Text));
            Assert.NotEqual(Color.Red, cells[x, y].BackColor);
            Assert.Equal(Color.Blue, cells[special[1, 0], special[1, 1]].BackColor);
            Assert.Equal(Color.Green, cells[special[2, 0], special[2, 1]].BackColor);
            Assert.Equal(Color.Yellow, cells[special[3, 0], special[3, 1]].BackColor);
        }

        [Fact]
        public void New_game_in_the_window_gives_a_fresh_puzzle_and_arcade_starts_again_at_level_1()
        {
            frmMain game = Game(0, "Hard");
            int[,] first = Get<int[,]>(game, "_originalGrid");
            // Check first makes gameTime non-zero, so the reset to zero by New Game can be seen.
            Click(game, "btnCheck_Click");
            Click(game, "newGameToolStripMenuItem_Click");
            // xUnit compares the two arrays by content, so a fresh puzzle must differ in at least
            // one cell.
            Assert.NotEqual(first, Get<int[,]>(game, "_originalGrid"));
            Assert.Equal(50, All().Count(c => Cells(game)[c[0], c[1]].Text == ""));
            Assert.Equal(TimeSpan.Zero, Get<TimeSpan>(game, "gameTime"));

            frmMain arcade = Game(1);
            clsProfile profile = Get<clsProfile>(arcade, "_profile");
            // Level 16 on Hard is set by hand to show that New Game resets both: level 1, 30 empty
            // cells and 200s on the time bar.
            profile.SetLvl(16);
            profile.SetDifficuty("Hard");
            Click(arcade, "newGameToolStripMenuItem_Click");
            Assert.Equal(1, profile.GetLvl());
            Assert.Equal(30, All().Count(c => Cells(arcade)[c[0], c[1]].Text == ""));
            Assert.Equal("Sudoku+ [Tess] - Level 1", arcade.Text);
            Assert.Equal(TimeSpan.FromSeconds(200), Get<TimeSpan>(arcade, "arcadeTime"));
        }

        private static string SaveThroughDialog(frmMain game, string name)
        {
            string path = Path.GetFullPath(name);
            // The dialog opens with this full path already set, so Accept only has to press Save.
            Get<SaveFileDialog>(game, "saveGameDialog").FileName = path;
            Answer(() => Click(game, "saveGameToolStripMenuItem_Click"), Accept);
            return path;
        }

        private static int[] Grid(XElement root, string name)
        {
            // Flattens the rows of cells into one array in row order, so cell (x, y) of the 9 by 9
            // grid sits at x * 9 + y.
            return root.Element(name).Elements("row").SelectMany(r => r.Elements("cell")).Select(c => (int)c).ToArray();
        }

        [Fact]
        public void Save_game_writes_the_player_mode_difficulty_time_and_grids()
        {
            frmMain game = Game(0, "Medium");
            int[] c = All().First(p => Cells(game)[p[0], p[1]].Text == "");
            Type(game, c[0], c[1], 4);
            Click(game, "btnHint_Click");

            XElement save = XDocument.Load(SaveThroughDialog(game, "classic.xml")).Root;

            Assert.Equal("Tess", save.Element("game").Element("player").Value);
            Assert.Equal("0", save.Element("game").Element("gameType").Value);
            Assert.Equal("Medium", save.Element("game").Element("difficulty").Value);
            // The typed digit adds no time and the hint adds 10s, so the saved time is 10 seconds.
            Assert.Equal("10", save.Element("game").Element("time").Value);
            Assert.Equal(Get<int[,]>(game, "_originalGrid").Cast<int>(), Grid(save, "startGrid"));
            Assert.Equal(Sol(game).Cast<int>(), Grid(save, "solGrid"));
            // Cell (2, 5), for example, sits at index 2 * 9 + 5 = 23.
            Assert.Equal(4, Grid(save, "currentGrid")[c[0] * 9 + c[1]]);
            Assert.Single(Grid(save, "hintGrid").Where(v => v != 0));
            // A classic save has no specialCells element.
            Assert.Null(save.Element("specialCells"));
        }

        [Fact]
        public void Load_game_from_the_menu_brings_back_an_arcade_game()
        {
            frmMain game = Game(1);
            Get<clsProfile>(game, "_profile").SetLvl(3);
            int[,] special = Get<int[,]>(game, "_SCarray");
            int x = special[0, 0], y = special[0, 1];
            // Destroys the red special cell before saving, so the load has to keep it destroyed.
            Type(game, x, y, Sol(game)[x, y] % 9 + 1);
            Click(game, "btnHint_Click");
            string path = SaveThroughDialog(game, "arcade.xml");
            TextBox[,] saved = Cells(game);

            // The name box is left empty: the loaded file, not the menu, gives the player name
            // Tess.
            frmMenu menu = Menu("", "rbArcade");
            Get<OpenFileDialog>(menu, "loadGameDialog").FileName = path;
            // Two windows open in turn: first the open dialog, answered by Accept, and then the
            // loaded game.
            Answer(() => Click(menu, "btnLoadGame_Click"), Accept, form =>
            {
                frmMain loaded = (frmMain)form;
                TextBox[,] cells = Cells(loaded);
                Assert.Equal("Sudoku+ [Tess] - Level 3", loaded.Text);
                Assert.Equal(Get<TimeSpan>(game, "arcadeTime"), Get<TimeSpan>(loaded, "arcadeTime"));
                Assert.All(All(), c => Assert.Equal(saved[c[0], c[1]].Text, cells[c[0], c[1]].Text));
                Assert.All(All(), c => Assert.Equal(saved[c[0], c[1]].BackColor, cells[c[0], c[1]].BackColor));
                int[,] left = Get<int[,]>(loaded, "_SCarray");
                // The destroyed red cell comes back as -1 in its entry of _SCarray.
                Assert.Equal(-1, left[0, 0]);
                // A special cell destroyed after loading stays plain on Clear Puzzle.
                int bx = left[1, 0], by = left[1, 1];
                Type(loaded, bx, by, Sol(loaded)[bx, by] % 9 + 1);
                Click(loaded, "clearPuzzleToolStripMenuItem_Click");
                Assert.NotEqual(Color.Blue, cells[bx, by].BackColor);
                Click(loaded, "exitToMenuToolStripMenuItem_Click");
            });
            Assert.True(menu.Visible);
        }

        [Fact]
        public void Arcade_game_scores_digits_goes_up_a_level_and_records_the_level_when_time_is_up()
        {
            frmMenu menu = Menu("Tess", "rbArcade");
            Answer(() => Click(menu, "btnNewGame_Click"), form =>
            {
                frmMain game = (frmMain)form;
                TextBox[,] cells = Cells(game);
                int[,] special = Get<int[,]>(game, "_SCarray");
                Assert.Equal("Sudoku+ [Tess] - Level 1", game.Text);
                Assert.True(Get<ProgressBar>(game, "pbarTimeBar").Visible);
                foreach (Color colour in new[] { Color.Red, Color.Blue, Color.Green, Color.Yellow })
                {
                    // Exactly one cell carries each of the four special colours.
                    Assert.Single(All(), c => cells[c[0], c[1]].BackColor == colour);
                }

                // Only plain empty cells are used, so that typing into them clears nothing
                // special.
                int[][] plain = All().Where(c => cells[c[0], c[1]].Text == "" && cells[c[0], c[1]].BackColor != Color.Red
                    && cells[c[0], c[1]].BackColor != Color.Blue && cells[c[0], c[1]].BackColor != Color.Green
                    && cells[c[0], c[1]].BackColor != Color.Yellow).ToArray();
                TimeSpan time = Get<TimeSpan>(game, "arcadeTime");
                Type(game, plain[0][0], plain[0][1], Sol(game)[plain[0][0], plain[0][1]]);
                Assert.Equal(time + TimeSpan.FromSeconds(10), Get<TimeSpan>(game, "arcadeTime"));
                // A right digit adds 10s and a wrong one takes 5s away, so after both the clock
                // stands 5s above where it began.
                Type(game, plain[1][0], plain[1][1], Sol(game)[plain[1][0], plain[1][1]] % 9 + 1);
                Assert.Equal(time + TimeSpan.FromSeconds(5), Get<TimeSpan>(game, "arcadeTime"));

                // Filling the grid raises a message for the finished level; closing it lets the
                // game go on at level 2.
                Answer(() => Fill(game, 0), message => message.Close());
                Assert.Equal("Sudoku+ [Tess] - Level 2", game.Text);

                // With zero time left, one tick of the bar timer ends the game. The Hall of Fame
                // opens on tab index 3, Arcade, with level 2 recorded.
                Set(game, "arcadeTime", TimeSpan.Zero);
                Answer(() => Click(game, "barUpdate_Tick"), hof =>
                {
                    Assert.Equal(3, Get<TabControl>(hof, "tabHighScore").SelectedIndex);
                    Assert.Equal("1. Tess : Level 2", Get<ListBox>(hof, "lblArcade").Items[0]);
                    hof.Close();
                });
                // Game over hides the game window, which lets the menu come back.
                Assert.False(game.Visible);
            });
            Assert.True(menu.Visible);
        }

        [Fact]
        public void Hall_of_Fame_from_the_menu_opens_on_the_chosen_tab_with_the_stored_results()
        {
            // Writes a known Hall of Fame into this test's folder. Times are stored in seconds, so
            // 75 shows as 0:1:15 and 3725 as 1:2:5.
            File.WriteAllText("data/halloffame.xml", "<halloffame><easy/><medium/><hard>"
                + "<entry><name>Ann</name><time>75</time></entry><entry><name>Bob</name><time>3725</time></entry></hard>"
                + "<arcade><entry><name>Cy</name><level>7</level></entry></arcade></halloffame>");
            // With Hard checked, the window has to open on tab index 2.
            frmMenu menu = Menu("", "rbHard");
            Answer(() => Click(menu, "btnHallofFame_Click"), hof =>
            {
                Assert.Equal(2, Get<TabControl>(hof, "tabHighScore").SelectedIndex);
                Assert.Equal(new[] { "1. Ann : 0:1:15", "2. Bob : 1:2:5" }, Get<ListBox>(hof, "lblHard").Items.Cast<string>());
                Assert.Equal(new[] { "1. Cy : Level 7" }, Get<ListBox>(hof, "lblArcade").Items.Cast<string>());
                hof.Close();
            });
        }

        [Fact]
        public void How_to_Play_shows_the_rules_of_the_mode_being_played()
        {
            foreach (int mode in new[] { 0, 1 })
            {
                frmMain game = Game(mode);
                Answer(() => Click(game, "howToPlayToolStripMenuItem_Click"), help =>
                {
                    Assert.IsType<frmHelp>(help);
                    // Each mode's rules hold a phrase that the other mode's rules lack.
                    Assert.Contains(mode == 0 ? "Check (F6)" : "time bar", Get<Label>(help, "lblRules").Text);
                    help.Close();
                });
            }
        }

        [Fact]
        public void About_shows_the_splash_picture_and_the_product()
        {
            frmMain game = Game(0);
            Answer(() => Click(game, "aboutToolStripMenuItem_Click"), about =>
            {
                // The splash picture is checked only as present, through the form's background
                // image.
                Assert.NotNull(about.BackgroundImage);
                Assert.Equal("Sudoku+", Get<Label>(about, "lblProductName").Text);
                // The About box has to show the path of the executable running the tests.
                Assert.Equal(Application.ExecutablePath, Get<Label>(about, "lblExecutablePath").Text);
                about.Close();
            });
        }
    }
}
