/*
 * Tests for the Sudoku rules, run through clsSudokuGame, clsProfile and frmHallofFame, with All()
 * and Get<T> taken from the GameTest base class. The helpers Unit, Arcade and Opens build the data
 * that several tests share. Save tests write classic.xml, arcade.xml and special.xml to the
 * working directory and load them back with a fresh game, so only what reaches the file can pass.
 * The Hall of Fame test overwrites data/halloffame.xml before it builds each form. It then reads
 * the file again to check what the form wrote.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Xunit;

namespace sudokuplus.Tests
{
    /// <summary>
    /// The rules that the jobs rest on: the puzzle, the checks, hints, saves, special cells, the
    /// Hall of Fame and the profile.
    /// </summary>
    public class RuleTests : GameTest
    {
        /// <summary>
        /// Yields the nine values of unit n: kind 0 fixes the first index, kind 1 fixes the second,
        /// and any other kind walks box n in reading order. For example, box 5 starts at grid[3,
        /// 6], and i = 4 gives grid[4, 7].
        /// </summary>
        private static IEnumerable<int> Unit(int[,] grid, int kind, int n)
        {
            for (int i = 0; i < 9; i++)
            {
                if (kind == 0) yield return grid[n, i];
                else if (kind == 1) yield return grid[i, n];
                else yield return grid[n / 3 * 3 + i / 3, n % 3 * 3 + i % 3];
            }
        }

        [Fact]
        public void A_generated_grid_is_a_valid_solution_with_30_40_or_50_empty_cells()
        {
            // Each difficulty is paired with the number of blank cells its puzzle must have.
            foreach (var level in new[] { Tuple.Create("Easy", 30), Tuple.Create("Medium", 40), Tuple.Create("Hard", 50) })
            {
                clsSudokuGame game = new clsSudokuGame();
                int[,] grid = game.GenerateGrid(level.Item1);
                int[,] sol = game.GetSol();
                // Sorting each row, column and box of the solution must give exactly 1 through 9,
                // which rules out both repeats and gaps.
                for (int kind = 0; kind < 3; kind++)
                    for (int n = 0; n < 9; n++)
                        Assert.Equal(Enumerable.Range(1, 9), Unit(sol, kind, n).OrderBy(v => v));
                Assert.Equal(level.Item2, grid.Cast<int>().Count(v => v == 0));
                // Every given in the puzzle must agree with the solution, and zeros are the
                // blanks.
                Assert.All(All(), c => Assert.True(grid[c[0], c[1]] == 0 || grid[c[0], c[1]] == sol[c[0], c[1]]));
            }
        }

        [Fact]
        public void CheckGrid_counts_empty_and_wrong_cells()
        {
            clsSudokuGame game = new clsSudokuGame();
            game.GenerateGrid("Easy");
            // The clone is a separate array, so the edits below leave the array that GetSol
            // returned untouched.
            int[,] grid = (int[,])game.GetSol().Clone();
            Assert.Equal(0, game.CheckGrid(grid));
            grid[0, 0] = 0;
            grid[8, 8] = 0;
            // v % 9 + 1 always changes the digit: 4 becomes 5 and 9 becomes 1. Two blanks plus one
            // wrong digit give 3.
            grid[4, 5] = grid[4, 5] % 9 + 1;
            Assert.Equal(3, game.CheckGrid(grid));
        }

        [Fact]
        public void GetHint_fills_one_empty_or_wrong_cell_from_the_solution()
        {
            clsSudokuGame game = new clsSudokuGame();
            game.GenerateGrid("Easy");
            int[,] sol = game.GetSol();
            int[,] grid = (int[,])sol.Clone();
            grid[2, 3] = 0;
            // The same shift makes a wrong digit, so there are two bad cells for the hint to
            // choose from.
            grid[6, 1] = sol[6, 1] % 9 + 1;

            game.GetHint(grid);

            // getHintCoord reports which cell the hint filled, and it may be either bad cell.
            int x = game.getHintCoord("x"), y = game.getHintCoord("y");
            Assert.True((x == 2 && y == 3) || (x == 6 && y == 1));
            Assert.Equal(sol[x, y], grid[x, y]);
            // Only the bad cell that was not hinted is still counted.
            Assert.Equal(1, game.CheckGrid(grid));
            int[,] solved = (int[,])sol.Clone();
            // On a grid with nothing to fix, GetHint returns the same array instance and changes
            // no values.
            Assert.Same(solved, game.GetHint(solved));
            Assert.Equal(sol.Cast<int>(), solved.Cast<int>());
        }

        [Fact]
        public void SaveGame_and_LoadGame_give_back_the_same_game_in_both_modes()
        {
            clsSudokuGame game = new clsSudokuGame();
            int[,] start = game.GenerateGrid("Medium");
            int[,] current = (int[,])start.Clone();
            current[1, 1] = 5;
            int[,] hints = new int[9, 9];
            hints[2, 2] = game.GetSol()[2, 2];
            // Rows are special-cell types 0 to 3 (box, row, column, digit, as the Opens checks
            // show), and columns hold x and y. A -1 marks an absent cell, as in type 0 here.
            int[,] special = { { -1, -1 }, { 3, 4 }, { 5, 6 }, { 7, 8 } };

            // The classic save passes a difficulty, a blank 4x4 special array and level 0. The
            // arcade save passes real special cells, no difficulty and level 7.
            game.SaveGame("classic.xml", "Tess", 0, 125, current, start, hints, new int[4, 4], "Medium", 0);
            game.SaveGame("arcade.xml", "Tess", 1, 95, current, start, hints, special, null, 7);
            clsSudokuGame classic = new clsSudokuGame();
            classic.LoadGame("classic.xml");
            clsSudokuGame arcade = new clsSudokuGame();
            arcade.LoadGame("arcade.xml");

            Assert.Equal(0, classic.gamemode);
            Assert.Equal("Medium", classic.difficulty);
            // A classic load leaves specialCells null, even though an array was saved with it.
            Assert.Null(classic.specialCells);
            Assert.Equal(1, arcade.gamemode);
            Assert.Equal(7, arcade.level);
            Assert.Null(arcade.difficulty);
            Assert.Equal(special, arcade.specialCells);
            foreach (clsSudokuGame loaded in new[] { classic, arcade })
            {
                Assert.Equal("Tess", loaded.playerName);
                Assert.Equal(start, loaded.startGrid);
                Assert.Equal(current, loaded.currentGrid);
                Assert.Equal(hints, loaded.hintGrid);
                // The loaded solution must be the one that produced the saved puzzle.
                Assert.Equal(game.GetSol(), loaded.gridSol);
            }
            Assert.Equal(125, classic.time);
            Assert.Equal(95, arcade.time);
        }

        /// <summary>
        /// A game loaded from a save whose special cells are the given ones; -1 marks none.
        /// </summary>
        private static clsSudokuGame Arcade(int[,] special)
        {
            clsSudokuGame game = new clsSudokuGame();
            int[,] grid = game.GenerateGrid("Easy");
            // The current and start grids are both the untouched puzzle and the hint grid is
            // empty, so the special cells are the only thing that differs between calls.
            game.SaveGame("special.xml", "Tess", 1, 100, grid, grid, new int[9, 9], special, null, 1);
            clsSudokuGame loaded = new clsSudokuGame();
            loaded.LoadGame("special.xml");
            return loaded;
        }

        /// <summary>
        /// A right digit in the special cell of the given type at (x, y), alone in the game.
        /// </summary>
        private static void Opens(int type, int x, int y, Func<int[,], int, int, bool> area)
        {
            // All four types start unset, and then only the type under test is placed.
            int[,] special = { { -1, -1 }, { -1, -1 }, { -1, -1 }, { -1, -1 } };
            special[type, 0] = x;
            special[type, 1] = y;
            clsSudokuGame game = Arcade(special);
            int[,] sol = game.gridSol;
            // Entering the right digit at (x, y) on an empty grid must fill the area cells with
            // solution values and leave every other cell at 0.
            int[,] grid = game.ArcadeCheckGrid(new int[9, 9], x, y, sol[x, y]);
            Assert.All(All(), c => Assert.Equal(area(sol, c[0], c[1]) ? sol[c[0], c[1]] : 0, grid[c[0], c[1]]));
        }

        [Fact]
        public void ArcadeCheckGrid_opens_a_box_a_row_a_column_or_every_cell_of_a_digit_by_the_cell_type()
        {
            // A type 0 cell at (4, 7) opens the box covering indices 3 to 5 by 6 to 8.
            Opens(0, 4, 7, (sol, x, y) => x / 3 == 1 && y / 3 == 2);
            // A type 1 cell opens every cell whose second index equals its y.
            Opens(1, 7, 1, (sol, x, y) => y == 1);
            // A type 2 cell opens every cell whose first index equals its x.
            Opens(2, 1, 7, (sol, x, y) => x == 1);
            // A type 3 cell opens every cell that holds the same solution digit as (8, 8).
            Opens(3, 8, 8, (sol, x, y) => sol[x, y] == sol[8, 8]);

            // A special cell inside the opened area opens its own area too, unless destroyed.
            clsSudokuGame game = Arcade(new int[,] { { -1, -1 }, { 1, 2 }, { 1, 7 }, { -1, -1 } });
            // The type 2 cell at (1, 7) opens x == 1, which takes in the type 1 cell at (1, 2).
            // The expected result is therefore the union of x == 1 and y == 2.
            int[,] grid = game.ArcadeCheckGrid(new int[9, 9], 1, 7, game.gridSol[1, 7]);
            Assert.All(All(), c => Assert.Equal(c[0] == 1 || c[1] == 2, grid[c[0], c[1]] != 0));
            // Once the cell at (1, 2) is destroyed, it no longer opens its area, so only x == 1 is
            // filled.
            game.destroySpecialCell(1, 2);
            grid = game.ArcadeCheckGrid(new int[9, 9], 1, 7, game.gridSol[1, 7]);
            Assert.All(All(), c => Assert.Equal(c[0] == 1, grid[c[0], c[1]] != 0));

            // Box (0, 5) opens row cell (1, 3), whose row opens column cell (1, 5), whose column
            // holds (0, 5) again: each opens once.
            game = Arcade(new int[,] { { 0, 5 }, { 1, 5 }, { 1, 3 }, { -1, -1 } });
            // The areas lead back to the starting cell, and the call must still return without
            // throwing.
            Assert.Null(Record.Exception(() => grid = game.ArcadeCheckGrid(new int[9, 9], 0, 5, game.gridSol[0, 5])));
            // The expected cells are the box covering indices 0 to 2 by 3 to 5, plus every cell
            // with second index 5 and every cell with first index 1. Because && binds tighter than
            // ||, the box test groups on its own.
            Assert.All(All(), c => Assert.Equal(c[0] < 3 && c[1] / 3 == 1 || c[0] == 1 || c[1] == 5, grid[c[0], c[1]] != 0));
        }

        [Fact]
        public void The_Hall_of_Fame_ranks_times_lowest_first_and_levels_highest_first_shows_ten_and_writes_every_entry()
        {
            // Ten easy entries, E1 to E10, have times of 10 to 100.
            string easy = string.Concat(Enumerable.Range(1, 10).Select(i => "<entry><name>E" + i + "</name><time>" + i * 10 + "</time></entry>"));
            File.WriteAllText("data/halloffame.xml", "<halloffame><easy>" + easy + "</easy><medium/><hard/><arcade>"
                + "<entry><name>A</name><level>9</level></entry><entry><name>B</name><level>7</level></entry>"
                + "<entry><name>C</name><level>3</level></entry></arcade></halloffame>");
            clsProfile profile = new clsProfile();
            string errmsg = "";
            profile.CreateProfile("Tess", "Easy", 7, 1, ref errmsg);

            // A time of 35 ranks after 10, 20 and 30, so Tess is fourth. Only ten rows are shown,
            // so E10 drops off, and E9's 90 appears as 0:1:30 with no zero padding.
            frmHallofFame timed = new frmHallofFame(new TimeSpan(0, 0, 35), 0, profile, 0);
            ListBox shown = Get<ListBox>(timed, "lblEasy");
            Assert.Equal(10, shown.Items.Count);
            Assert.Equal("4. Tess : 0:0:35", shown.Items[3]);
            Assert.Equal("10. E9 : 0:1:30", shown.Items[9]);
            // The file keeps all eleven entries, not just the ten that are shown.
            Assert.Equal(11, XDocument.Load("data/halloffame.xml").Root.Element("easy").Elements("entry").Count());

            // Tess at level 7 ties with B and is placed ahead of B.
            frmHallofFame levels = new frmHallofFame(TimeSpan.Zero, 7, profile, 2);
            Assert.Equal(new[] { "1. A : Level 9", "2. Tess : Level 7", "3. B : Level 7", "4. C : Level 3" },
                Get<ListBox>(levels, "lblArcade").Items.Cast<string>());
            // The arcade entries are written back to the file in the ranked order.
            Assert.Equal(new[] { "A", "Tess", "B", "C" },
                XDocument.Load("data/halloffame.xml").Root.Element("arcade").Elements("entry").Select(e => e.Element("name").Value));
        }

        [Fact]
        public void CreateProfile_refuses_an_empty_name()
        {
            clsProfile profile = new clsProfile();
            string errmsg = "";
            // A name made only of spaces is refused and an error message is set.
            Assert.False(profile.CreateProfile(" ", "Easy", 1, 0, ref errmsg));
            Assert.NotEqual("", errmsg);
            Assert.False(profile.CreateProfile("", "Easy", 1, 0, ref errmsg));
            // An arcade save holds no difficulty.
            Assert.True(profile.CreateProfile("Tess", null, 4, 1, ref errmsg));
        }
    }
}
