/*
 * Keeps the hall-of-fame score tables for three timed difficulties and an arcade mode, which are
 * stored in data/halloffame.xml. The constructor reads the whole file into parallel name/score
 * lists. Depending on the display type, it then inserts a finished timed game, inserts an arcade
 * level, or only displays the tables. Inserting a score fills the list boxes and rewrites the
 * entire file. The Load handler then picks the tab to show.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace sudokuplus
{
    public class frmHallofFame : Form
    {
        /// <summary>
        /// Each name list is paired by index with the time or level list after it, so both must
        /// always be inserted into at the same position. Times are whole seconds, kept in ascending
        /// order; arcade levels are kept in descending order.
        /// </summary>
        private List<string> easyname;
        private List<int> easytime;
        private List<string> medname;
        private List<int> medtime;
        private List<string> hardname;
        private List<int> hardtime;
        private List<string> arcadename;
        private List<int> arcadelevel;
        /// <summary>
        /// Taken from the profile. It picks which timed list receives the new score and which tab
        /// opens; any value other than "Easy" or "Medium" is treated as hard.
        /// </summary>
        private string difficulty;
        private Button btnClose;
        private Label lblScore;
        private Label lblPlayerName;
        private TabControl tabHighScore;
        private TabPage tabEasy;
        private TabPage tabMedium;
        private TabPage tabHard;
        private ListBox lblEasy;
        private ListBox lblMedium;
        private ListBox lblHard;
        private TabPage tabArcade;
        private ListBox lblArcade;
        /// <summary>
        /// Set before InitializeComponent so the Load handler can read it: 0 records a timed
        /// result, 1 only views, and any other value records an arcade level.
        /// </summary>
        private int _displayType = 0;
        private IContainer components = null;

        public frmHallofFame(TimeSpan time, int level, clsProfile profile, int displayType)
        {
            _displayType = displayType;
            InitializeComponent();
            LoadHighScores();
            // Must be assigned before UpdateScore runs, because that method branches on it.
            difficulty = profile.GetDifficulty();

            if (displayType == 0)
            {
                UpdateScore(time, profile.GetName());
                lblPlayerName.Text = profile.GetName();
            }
            else if (displayType == 1)
            {
                FromMenu();
            }
            else
            {
                UpdateArcadeScore(level, profile.GetName());
                lblPlayerName.Text = profile.GetName();
            }
        }

        /// <summary>
        /// Higher levels rank first. The new entry goes after every entry among the first ten with
        /// a strictly greater level, so it lands ahead of existing ties. For example, levels
        /// [9,7,7,3] with a new 7 give position 1.
        /// </summary>
        private void UpdateArcadeScore(int level, string playername)
        {
            lblScore.Text = "Level: " + level;

            int position = 0;
            // Only the first ten entries are compared. A result worse than all ten is inserted at
            // index 10, which is saved to the file but never displayed.
            for (int i = 0; i < 10 && i < arcadename.Count; i++)
            {
                if (arcadelevel[i] > level) position++;
            }

            arcadename.Insert(position, playername);
            arcadelevel.Insert(position, level);

            ShowHighScores();
            ExportScores();
        }

        /// <summary>
        /// Lower times rank first. The new time goes after every entry among the first ten that is
        /// strictly faster, so for [60,90,90,200] a new 90 is inserted at index 1, ahead of the
        /// equal times.
        /// </summary>
        private void UpdateScore(TimeSpan time, string playername)
        {
            // The fields are not zero-padded, so 5 minutes 7 seconds shows as "0:5:7".
            lblScore.Text = "Time: " + time.Hours + ":" + time.Minutes + ":" + time.Seconds;
            // Hours is only the hour component of the TimeSpan, so this total covers spans under a
            // day. For example, 1h 2m 5s gives 3725 seconds.
            int numerictime = time.Hours * 3600 + time.Minutes * 60 + time.Seconds;
            int position = 0;
            if (difficulty == "Easy")
            {
                for (int i = 0; i < 10 && i < easyname.Count; i++)
                {
                    if (easytime[i] < numerictime) position++;
                }
                easyname.Insert(position, playername);
                easytime.Insert(position, numerictime);
            }
            else if (difficulty == "Medium")
            {
                for (int i = 0; i < 10 && i < medname.Count; i++)
                {
                    if (medtime[i] < numerictime)
                    {
                        position++;
                    }
                }
                medname.Insert(position, playername);
                medtime.Insert(position, numerictime);
            }
            else
            {
                for (int i = 0; i < 10 && i < hardname.Count; i++)
                {
                    if (hardtime[i] < numerictime) position++;
                }
                hardname.Insert(position, playername);
                hardtime.Insert(position, numerictime);
            }

            ShowHighScores();
            ExportScores();
        }

        /// <summary>
        /// Blanks the labels so their designer placeholder text ("Score", "Name") does not show
        /// when only viewing.
        /// </summary>
        private void FromMenu()
        {
            lblScore.Text = "";
            lblPlayerName.Text = "";
            ShowHighScores();
        }

        /// <summary>
        /// Appends items without clearing the boxes first, so it is called only once per form
        /// instance. At most ten entries per category are listed.
        /// </summary>
        private void ShowHighScores()
        {
            for (int i = 0; i < 10 && i < easyname.Count; i++)
            {
                lblEasy.Items.Add((i + 1) + ". " + easyname[i] + " : " + convertTime(easytime[i]));
            }

            for (int i = 0; i < 10 && i < medname.Count; i++)
            {
                lblMedium.Items.Add((i + 1) + ". " + medname[i] + " : " + convertTime(medtime[i]));
            }

            for (int i = 0; i < 10 && i < hardname.Count; i++)
            {
                lblHard.Items.Add((i + 1) + ". " + hardname[i] + " : " + convertTime(hardtime[i]));
            }

            for (int i = 0; i < 10 && i < arcadename.Count; i++)
            {
                lblArcade.Items.Add((i + 1) + ". " + arcadename[i] + " : Level " + arcadelevel[i].ToString());
            }
        }

        /// <summary>
        /// Overwrites the file with every entry, not only the top ten. The element layout
        /// (halloffame &gt; category &gt; entry &gt; name plus time or level) must match what
        /// LoadHighScores reads back. The relative path resolves against the process working
        /// directory.
        /// </summary>
        private void ExportScores()
        {
            // A null encoding makes the writer use UTF-8.
            XmlTextWriter xtw = new XmlTextWriter(@"data/halloffame.xml", null);
            xtw.Formatting = Formatting.Indented;

            xtw.WriteStartDocument();
            xtw.WriteStartElement("halloffame");

            xtw.WriteStartElement("easy");
            for (int i = 0; i < easyname.Count; i++)
            {
                xtw.WriteStartElement("entry");
                xtw.WriteStartElement("name");
                xtw.WriteString(easyname[i]);
                xtw.WriteEndElement();
                xtw.WriteStartElement("time");
                xtw.WriteString(easytime[i].ToString());
                xtw.WriteEndElement();
                xtw.WriteEndElement();
            }
            xtw.WriteEndElement();

            xtw.WriteStartElement("medium");
            for (int i = 0; i < medname.Count; i++)
            {
                xtw.WriteStartElement("entry");
                xtw.WriteStartElement("name");
                xtw.WriteString(medname[i]);
                xtw.WriteEndElement();
                xtw.WriteStartElement("time");
                xtw.WriteString(medtime[i].ToString());
                xtw.WriteEndElement();
                xtw.WriteEndElement();
            }
            xtw.WriteEndElement();

            xtw.WriteStartElement("hard");
            for (int i = 0; i < hardname.Count; i++)
            {
                xtw.WriteStartElement("entry");
                xtw.WriteStartElement("name");
                xtw.WriteString(hardname[i]);
                xtw.WriteEndElement();
                xtw.WriteStartElement("time");
                xtw.WriteString(hardtime[i].ToString());
                xtw.WriteEndElement();
                xtw.WriteEndElement();
            }
            xtw.WriteEndElement();

            xtw.WriteStartElement("arcade");
            for (int i = 0; i < arcadename.Count; i++)
            {
                xtw.WriteStartElement("entry");
                xtw.WriteStartElement("name");
                xtw.WriteString(arcadename[i]);
                xtw.WriteEndElement();
                xtw.WriteStartElement("level");
                xtw.WriteString(arcadelevel[i].ToString());
                xtw.WriteEndElement();
                xtw.WriteEndElement();
            }
            xtw.WriteEndElement();

            xtw.WriteEndElement();
            xtw.WriteEndDocument();

            xtw.Close();
        }

        /// <summary>
        /// Splits a seconds total into unpadded hours, minutes and seconds; for example, 3725 gives
        /// hrs 1, min 2, sec 5, producing "1:2:5".
        /// </summary>
        private string convertTime(int numerictime)
        {
            int hrs = numerictime / 3600;
            int min = (numerictime - 3600 * hrs) / 60;
            int sec = numerictime - (3600 * hrs + 60 * min);

            return hrs + ":" + min + ":" + sec;
        }

        /// <summary>
        /// Creates fresh lists and then fills them in file order. The insert logic assumes that
        /// order is already sorted.
        /// </summary>
        private void LoadHighScores()
        {
            easyname = new List<string>();
            easytime = new List<int>();
            medname = new List<string>();
            medtime = new List<int>();
            hardname = new List<string>();
            hardtime = new List<int>();
            arcadename = new List<string>();
            arcadelevel = new List<int>();

            XmlDocument xmldoc = new XmlDocument();
            // With no resolver, external resources such as DTDs referenced by the file are not
            // fetched.
            xmldoc.XmlResolver = null;
            // A missing or malformed file throws here, and the exception escapes the constructor.
            xmldoc.Load(@"data/halloffame.xml");
            XmlElement xmlroot = xmldoc.DocumentElement;

            // "//easy" matches easy elements anywhere in the document, and the child entries of
            // all of them are appended.
            XmlNodeList easyentrylist = xmlroot.SelectNodes("//easy");

            foreach (XmlNode easynodelist in easyentrylist)
            {
                // Each child node is read as an entry that must contain name and time elements.
                // Convert.ToInt32 throws if the time text is not an integer.
                foreach (XmlNode entrynodelist in easynodelist)
                {
                    string nameinnertext = entrynodelist["name"].InnerText;
                    string timeinnertext = entrynodelist["time"].InnerText;
                    easyname.Add(nameinnertext);
                    easytime.Add(Convert.ToInt32(timeinnertext));
                }
            }

            XmlNodeList mediumentrylist = xmlroot.SelectNodes("//medium");

            foreach (XmlNode mediumnodelist in mediumentrylist)
            {
                foreach (XmlNode entrynodelist in mediumnodelist)
                {
                    string nameinnertext = entrynodelist["name"].InnerText;
                    string timeinnertext = entrynodelist["time"].InnerText;
                    medname.Add(nameinnertext);
                    medtime.Add(Convert.ToInt32(timeinnertext));
                }
            }

            XmlNodeList hardentrylist = xmlroot.SelectNodes("//hard");

            foreach (XmlNode hardnodelist in hardentrylist)
            {
                foreach (XmlNode entrynodelist in hardnodelist)
                {
                    string nameinnertext = entrynodelist["name"].InnerText;
                    string timeinnertext = entrynodelist["time"].InnerText;
                    hardname.Add(nameinnertext);
                    hardtime.Add(Convert.ToInt32(timeinnertext));
                }
            }

            XmlNodeList arcadeentrylist = xmlroot.SelectNodes("//arcade");

            foreach (XmlNode arcadenodelist in arcadeentrylist)
            {
                // Arcade entries hold a level element in place of time.
                foreach (XmlNode entrynodelist in arcadenodelist)
                {
                    string nameinnertext = entrynodelist["name"].InnerText;
                    string levelinnertext = entrynodelist["level"].InnerText;
                    arcadename.Add(nameinnertext);
                    arcadelevel.Add(Convert.ToInt32(levelinnertext));
                }
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void frmHallofFame_Load(object sender, EventArgs e)
        {
            try
            {
                // On failure the form keeps its default background after the message box.
                BackgroundImage = Image.FromFile(@"Data/halloffame.jpg");
            }
            catch
            {
                MessageBox.Show("Error Loading Hall of Fame Background Image!", "Error!");
            }

            if (_displayType == 2)
            {
                // Index 3 is the Arcade tab, given the order in which InitializeComponent adds the
                // tab pages.
                tabHighScore.SelectedIndex = 3;
            }
            else
            {
                // Mirrors UpdateScore's fallback, so an unrecognized difficulty opens the Hard
                // tab.
                if (difficulty == "Easy") tabHighScore.SelectedIndex = 0;
                else if (difficulty == "Medium") tabHighScore.SelectedIndex = 1;
                else tabHighScore.SelectedIndex = 2;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // An image from Image.FromFile keeps its file open until disposed, so it is released
            // together with the form.
            if (disposing && (BackgroundImage != null))
            {
                BackgroundImage.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-built layout. The ListBox fields carry lbl names, and the tabs are added as
        /// Easy, Medium, Hard, Arcade, giving the indexes 0 to 3 that the Load handler uses.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnClose = new Button();
            this.lblScore = new Label();
            this.lblPlayerName = new Label();
            this.tabHighScore = new TabControl();
            this.tabEasy = new TabPage();
            this.lblEasy = new ListBox();
            this.tabMedium = new TabPage();
            this.lblMedium = new ListBox();
            this.tabHard = new TabPage();
            this.lblHard = new ListBox();
            this.tabArcade = new TabPage();
            this.lblArcade = new ListBox();
            this.tabHighScore.SuspendLayout();
            this.tabEasy.SuspendLayout();
            this.tabMedium.SuspendLayout();
            this.tabHard.SuspendLayout();
            this.tabArcade.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.Location = new Point(357, 437);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(75, 23);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // lblScore
            // 
            this.lblScore.AutoSize = true;
            this.lblScore.BackColor = Color.Transparent;
            this.lblScore.Cursor = Cursors.Arrow;
            this.lblScore.Font = new Font("Lucida Bright", 24F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblScore.ForeColor = Color.White;
            this.lblScore.Location = new Point(12, 117);
            this.lblScore.Name = "lblScore";
            this.lblScore.Size = new Size(101, 36);
            this.lblScore.TabIndex = 9;
            this.lblScore.Text = "Score";
            this.lblScore.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lblPlayerName
            // 
            this.lblPlayerName.AutoSize = true;
            this.lblPlayerName.BackColor = Color.Transparent;
            this.lblPlayerName.Cursor = Cursors.Arrow;
            this.lblPlayerName.Font = new Font("Lucida Bright", 24F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblPlayerName.ForeColor = Color.White;
            this.lblPlayerName.Location = new Point(12, 81);
            this.lblPlayerName.Name = "lblPlayerName";
            this.lblPlayerName.Size = new Size(104, 36);
            this.lblPlayerName.TabIndex = 10;
            this.lblPlayerName.Text = "Name";
            this.lblPlayerName.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // tabHighScore
            // 
            this.tabHighScore.Controls.Add(this.tabEasy);
            this.tabHighScore.Controls.Add(this.tabMedium);
            this.tabHighScore.Controls.Add(this.tabHard);
            this.tabHighScore.Controls.Add(this.tabArcade);
            this.tabHighScore.Location = new Point(12, 219);
            this.tabHighScore.Name = "tabHighScore";
            this.tabHighScore.SelectedIndex = 0;
            this.tabHighScore.Size = new Size(420, 206);
            this.tabHighScore.TabIndex = 11;
            // 
            // tabEasy
            // 
            this.tabEasy.Controls.Add(this.lblEasy);
            this.tabEasy.Location = new Point(4, 22);
            this.tabEasy.Name = "tabEasy";
            this.tabEasy.Padding = new Padding(3);
            this.tabEasy.Size = new Size(412, 180);
            this.tabEasy.TabIndex = 0;
            this.tabEasy.Text = "Easy";
            this.tabEasy.UseVisualStyleBackColor = true;
            // 
            // lblEasy
            // 
            this.lblEasy.Font = new Font("Lucida Bright", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblEasy.ItemHeight = 15;
            this.lblEasy.Location = new Point(6, 4);
            this.lblEasy.Name = "lblEasy";
            this.lblEasy.ScrollAlwaysVisible = true;
            this.lblEasy.Size = new Size(400, 169);
            this.lblEasy.TabIndex = 6;
            // 
            // tabMedium
            // 
            this.tabMedium.Controls.Add(this.lblMedium);
            this.tabMedium.Location = new Point(4, 22);
            this.tabMedium.Name = "tabMedium";
            this.tabMedium.Padding = new Padding(3);
            this.tabMedium.Size = new Size(412, 180);
            this.tabMedium.TabIndex = 1;
            this.tabMedium.Text = "Medium";
            this.tabMedium.UseVisualStyleBackColor = true;
            // 
            // lblMedium
            // 
            this.lblMedium.Font = new Font("Lucida Bright", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblMedium.ItemHeight = 15;
            this.lblMedium.Location = new Point(6, 4);
            this.lblMedium.Name = "lblMedium";
            this.lblMedium.ScrollAlwaysVisible = true;
            this.lblMedium.Size = new Size(400, 169);
            this.lblMedium.TabIndex = 7;
            // 
            // tabHard
            // 
            this.tabHard.Controls.Add(this.lblHard);
            this.tabHard.Location = new Point(4, 22);
            this.tabHard.Name = "tabHard";
            this.tabHard.Padding = new Padding(3);
            this.tabHard.Size = new Size(412, 180);
            this.tabHard.TabIndex = 2;
            this.tabHard.Text = "Hard";
            this.tabHard.UseVisualStyleBackColor = true;
            // 
            // lblHard
            // 
            this.lblHard.Font = new Font("Lucida Bright", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblHard.ItemHeight = 15;
            this.lblHard.Location = new Point(6, 4);
            this.lblHard.Name = "lblHard";
            this.lblHard.ScrollAlwaysVisible = true;
            this.lblHard.Size = new Size(400, 169);
            this.lblHard.TabIndex = 7;
            // 
            // tabArcade
            // 
            this.tabArcade.Controls.Add(this.lblArcade);
            this.tabArcade.Location = new Point(4, 22);
            this.tabArcade.Name = "tabArcade";
            this.tabArcade.Padding = new Padding(3);
            this.tabArcade.Size = new Size(412, 180);
            this.tabArcade.TabIndex = 3;
            this.tabArcade.Text = "Arcade";
            this.tabArcade.UseVisualStyleBackColor = true;
            // 
            // lblArcade
            // 
            this.lblArcade.Font = new Font("Lucida Bright", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblArcade.ItemHeight = 15;
            this.lblArcade.Location = new Point(6, 4);
            this.lblArcade.Name = "lblArcade";
            this.lblArcade.ScrollAlwaysVisible = true;
            this.lblArcade.Size = new Size(400, 169);
            this.lblArcade.TabIndex = 8;
            // 
            // frmHallofFame
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(444, 472);
            this.Controls.Add(this.tabHighScore);
            this.Controls.Add(this.lblPlayerName);
            this.Controls.Add(this.lblScore);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmHallofFame";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Hall of Fame";
            this.TopMost = true;
            this.Load += new EventHandler(this.frmHallofFame_Load);
            this.tabHighScore.ResumeLayout(false);
            this.tabEasy.ResumeLayout(false);
            this.tabMedium.ResumeLayout(false);
            this.tabHard.ResumeLayout(false);
            this.tabArcade.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
