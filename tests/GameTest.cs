using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// The forms share one display and one working folder.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace sudokuplus.Tests
{
    /// <summary>
    /// Each test runs in a folder of its own that holds copies of the game's data/ and Data/, since
    /// the game opens them by relative paths, and disposes the windows it opened.
    /// </summary>
    public abstract class GameTest : IDisposable
    {
        private static int answering;

        protected GameTest()
        {
            string folder = Path.Combine(Path.GetTempPath(), "sudokuplus-" + Guid.NewGuid().ToString("N"));
            foreach (string sub in new[] { "data", "Data" })
            {
                Directory.CreateDirectory(Path.Combine(folder, sub));
                foreach (string file in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, sub)))
                {
                    File.Copy(file, Path.Combine(folder, sub, Path.GetFileName(file)));
                }
            }
            Environment.CurrentDirectory = folder;
        }

        public void Dispose()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                form.Dispose();
            }
        }

        /// <summary>
        /// A game window as the menu starts it, for player Tess at level 1.
        /// </summary>
        protected static frmMain Game(int gamemode, string difficulty = "Easy")
        {
            frmMain game = new frmMain(Profile(gamemode, difficulty));
            game.Show();
            return game;
        }

        protected static clsProfile Profile(int gamemode, string difficulty)
        {
            clsProfile profile = new clsProfile();
            string errmsg = "";
            profile.CreateProfile("Tess", difficulty, 1, gamemode, ref errmsg);
            return profile;
        }

        protected static frmMenu Menu(string name, string choice)
        {
            frmMenu menu = new frmMenu();
            menu.Show();
            Get<TextBox>(menu, "txtName").Text = name;
            Get<RadioButton>(menu, choice).Checked = true;
            return menu;
        }

        protected static T Get<T>(object owner, string field)
        {
            return (T)owner.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        protected static void Set(object owner, string field, object value)
        {
            owner.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(owner, value);
        }

        protected static void Call(object owner, string method, params object[] args)
        {
            MethodInfo handler = owner.GetType().GetMethods(BindingFlags.NonPublic | BindingFlags.Instance)
                .First(m => m.Name == method && m.GetParameters().Length == args.Length);
            try
            {
                handler.Invoke(owner, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        /// <summary>
        /// Runs an event handler as a click on its button or menu item does.
        /// </summary>
        protected static void Click(object form, string handler)
        {
            Call(form, handler, null, EventArgs.Empty);
        }

        /// <summary>
        /// A key typed into cell (x, y), through the cell's KeyPress handler.
        /// </summary>
        protected static void Type(frmMain game, int x, int y, int digit)
        {
            Call(game, "rtbBox_KeyPress", Cells(game)[x, y], new KeyPressEventArgs(digit.ToString()[0]));
        }

        protected static TextBox[,] Cells(frmMain game)
        {
            return Get<TextBox[,]>(game, "_controlGrid");
        }

        protected static int[,] Sol(frmMain game)
        {
            return Get<int[,]>(game, "_gridSol");
        }

        protected static IEnumerable<int[]> All()
        {
            for (int x = 0; x < 9; x++)
                for (int y = 0; y < 9; y++)
                    yield return new[] { x, y };
        }

        /// <summary>
        /// Writes the solution into every open cell that doesn't hold it, special cells last, but
        /// for the first <paramref name="leave"/> of them.
        /// </summary>
        protected static void Fill(frmMain game, int leave)
        {
            TextBox[,] cells = Cells(game);
            int[,] sol = Sol(game);
            int[,] special = Get<int[,]>(game, "_SCarray");
            List<int[]> open = All()
                .Where(c => cells[c[0], c[1]].Enabled && cells[c[0], c[1]].Text != sol[c[0], c[1]].ToString())
                .OrderBy(c => special != null && Enumerable.Range(0, 4).Any(i => special[i, 0] == c[0] && special[i, 1] == c[1]))
                .Skip(leave).ToList();
            foreach (int[] c in open)
            {
                if (cells[c[0], c[1]].Text != sol[c[0], c[1]].ToString())
                    cells[c[0], c[1]].Text = sol[c[0], c[1]].ToString();
            }
        }

        /// <summary>
        /// Runs action and hands each window that it opens, in turn, to the next answer, which
        /// closes or hides it as a player would. A window left without an answer, or still open
        /// after 20 s, fails the test. Only the innermost of nested calls answers.
        /// </summary>
        protected static void Answer(Action action, params Action<Form>[] answers)
        {
            HashSet<Form> seen = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            int level = ++answering;
            int next = 0;
            Exception error = null;
            Stopwatch watch = Stopwatch.StartNew();
            Timer timer = new Timer();
            timer.Interval = 100;
            timer.Tick += (s, e) =>
            {
                if (level != answering) return;
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Visible && !seen.Contains(f)).ToList())
                {
                    seen.Add(form);
                    try
                    {
                        if (next == answers.Length) throw new InvalidOperationException("No answer for the window " + form.Text);
                        answers[next++](form);
                    }
                    catch (Exception ex)
                    {
                        error = error ?? ex;
                        form.Hide();
                    }
                }
                if (watch.Elapsed.TotalSeconds > 20)
                {
                    error = error ?? new TimeoutException("A window stayed open");
                    foreach (Form form in seen.Where(f => f.Visible && f.Modal)) form.Hide();
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Dispose();
                answering--;
            }
            if (error != null) throw new Exception("While answering: " + error.Message, error);
            Assert.Equal(answers.Length, next);
        }

        /// <summary>
        /// Presses a file dialog's Save or Open button for the file name set on it before.
        /// </summary>
        protected static void Accept(Form dialog)
        {
            ((Button)dialog.AcceptButton).PerformClick();
        }
    }
}
