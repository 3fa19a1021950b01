/*
 * Shows a borderless, scrollable form with a centred title and one coloured status panel per name
 * in DatabaseConnectionInfo.Names. The panels are laid out in centred rows. The constructor builds
 * every panel and records it in panelsList under its connection name. MakeDone and SetLabelText
 * later find a panel by that name and a control by its Name, and marshal the change onto the UI
 * thread, so other threads can call them. Closing the form empties the dictionary, after which
 * both update methods throw KeyNotFoundException for any name.
 */
using App.Localization;
using OrdersManager.Tools;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace OrdersManager.Forms
{
    public partial class DisplayConnectionInfo : Form
    {
        /// <summary>
        /// Fixed footprint of each status panel; the layout maths in the constructor and the
        /// control positions in CreatePanel both rely on these sizes.
        /// </summary>
        private Int32 panelWidth = 140;
        private int panelHeight = 160;

        /// <summary>
        /// Maps connection name to its panel. It is filled once in the constructor and cleared on
        /// closing.
        /// </summary>
        private Dictionary<String, Panel> panelsList = new Dictionary<String, Panel>();

        public DisplayConnectionInfo(int width, int height, string mainLabel)
        {
            // One colour is taken per connection in Names order, so a panel's colour depends on
            // its position in that list.
            IEnumerator<Color> ie = ConstantValues.ChartColors().GetEnumerator();

            InitializeComponent();

            // Both dimensions are clamped to at least 300, so a requested width of 200 yields 300.
            this.Width = width < 300 ? 300 : width;
            this.Height = height < 300 ? 300 : height;

            CreatorLabel(mainLabel);

            int currentRow = 0;
            int currentColumn = 0;

            int startX;
            // Centres the first row. At width 800, 800/140 gives 5 panels per row. With 3 names,
            // startX is (800-420)/2 = 190. With 7 names, the row is full and startX is (800-700)/2
            // = 50.
            if (this.Width / panelWidth > DatabaseConnection.DatabaseConnectionInfo.Names.Count)
            {
                startX = this.Width - DatabaseConnection.DatabaseConnectionInfo.Names.Count * panelWidth;
                startX /= 2;
            }
            else
            {
                startX = this.Width - (this.Width / panelWidth) * panelWidth;
                startX /= 2;
            }

            foreach (var item in DatabaseConnection.DatabaseConnectionInfo.Names)
            {
                ie.MoveNext();
                Int32 x = startX + currentColumn * panelWidth;
                // A panel that would cross the right edge starts a new row. With 7 names at width
                // 800, the sixth panel would sit at x=750 and so wraps to row 1. That row holds
                // 7-5 = 2 panels and is re-centred at (800-280)/2 = 260.
                if (x + panelWidth > Width)
                {
                    currentColumn = 0;
                    currentRow += 1;
                    int nextRowCount = DatabaseConnection.DatabaseConnectionInfo.Names.Count - currentRow * (Width / panelWidth);
                    if (this.Width / panelWidth > nextRowCount)
                    {
                        startX = this.Width - nextRowCount * panelWidth;
                        startX /= 2;
                    }
                    x = startX + currentColumn * panelWidth;
                }
                // Rows start at y=50, below the 50-pixel title label, and are panelHeight apart.
                Int32 y = 50 + currentRow * panelHeight;
                Panel p = CreatePanel(item, x, y, ie.Current);
                // Dictionary.Add throws ArgumentException if Names contains the same name twice.
                panelsList.Add(item, p);
                currentColumn += 1;
            }

            ie.Dispose();
        }


        /// <summary>
        /// The title spans the full form width at the top of the scrolling panel. It is placed
        /// there, not on a status panel, so MakeDone's search for a label name inside a status
        /// panel cannot pick it up.
        /// </summary>
        private void CreatorLabel(String mainLabel)
        {
            System.Windows.Forms.Label labelMain;

            labelMain = new System.Windows.Forms.Label();
            // 
            // labelMain
            // 
            labelMain.AutoSize = true;
            labelMain.Location = new System.Drawing.Point(0, 0);
            labelMain.Name = StringTable.StringAt24();
            labelMain.Size = new System.Drawing.Size(this.Width, 50);
            labelMain.TabIndex = 7;
            labelMain.Text = mainLabel;
            // Turning AutoSize off keeps the fixed width-by-50 size so the centred text alignment
            // applies across the whole form.
            labelMain.AutoSize = false;
            labelMain.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            scrollableControl.Controls.Add(labelMain);

            this.scrollableControl.FixDesign(15);
        }

        /// <summary>
        /// Swaps the panel's only PictureBox from the loading image to the done image and rewrites
        /// the label that CreatePanel named with StringAt24. An unknown name throws
        /// KeyNotFoundException before anything is marshalled.
        /// </summary>
        public void MakeDone(String name)
        {
            Panel p = panelsList[name];
            p.InvokeOnUiThreadIfRequired(() =>
            {
                PictureBox done = p.Controls.OfType<PictureBox>().First();
                done.Image = global::AppStartup.Resources.DoneImage();
                done.SizeMode = PictureBoxSizeMode.Zoom;
                p.Controls.OfType<Label>().First(i => i.Name == StringTable.StringAt24()).Text = StringTable.StringAt37();
            });
        }

        /// <summary>
        /// lname must match one of the label names assigned in CreatePanel; otherwise First throws
        /// InvalidOperationException inside the UI-thread delegate.
        /// </summary>
        public void SetLabelText(string pname, string lname, string text)
        {
            Panel p = panelsList[pname];
            p.InvokeOnUiThreadIfRequired(() =>
            {
                p.Controls.OfType<Label>().First(i => i.Name == lname).Text = text;
            });
        }

        /// <summary>
        /// Label and picture names are the lookup keys used by MakeDone and SetLabelText, so
        /// renaming them breaks those updates.
        /// </summary>
        private Panel CreatePanel(String name, int x, int y, Color c)
        {
            Panel tablePanel = new Panel();
            System.Windows.Forms.PictureBox iconImage;
            System.Windows.Forms.Label createText;
            System.Windows.Forms.Label typeText;
            System.Windows.Forms.Label nameLabel;
            System.Windows.Forms.Label serverText;
            System.Windows.Forms.Label oldVersionText;

            // 
            // tablePanel
            // 
            tablePanel.Location = new System.Drawing.Point(x, y);
            tablePanel.Name = name;
            tablePanel.Size = new System.Drawing.Size(this.panelWidth, this.panelHeight);
            tablePanel.TabIndex = 0;
            tablePanel.TabStop = false;
            tablePanel.Text = name;
            // 
            // nameLabel
            // 
            nameLabel = new System.Windows.Forms.Label();
            nameLabel.AutoSize = true;
            nameLabel.Location = new System.Drawing.Point(0, 1);
            nameLabel.Name = StringTable.StringAt98();
            nameLabel.Size = new System.Drawing.Size(this.panelWidth, 20);
            nameLabel.TabIndex = 7;
            nameLabel.Text = name;
            nameLabel.AutoSize = false;
            nameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            tablePanel.Controls.Add(nameLabel);
            // 
            // createText
            // 
            createText = new System.Windows.Forms.Label();
            createText.AutoSize = true;
            createText.Location = new System.Drawing.Point(0, 20);
            createText.Name = StringTable.StringAt24();
            createText.Size = new System.Drawing.Size(this.panelWidth, 20);
            createText.TabIndex = 7;
            createText.Text = StringTable.StringAt99();
            createText.AutoSize = false;
            createText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            tablePanel.Controls.Add(createText);
            // 
            // typeText
            // 
            typeText = new System.Windows.Forms.Label();
            typeText.AutoSize = true;
            typeText.Location = new System.Drawing.Point(0, 40);
            typeText.Name = StringTable.StringAt74();
            typeText.Size = new System.Drawing.Size(this.panelWidth, 20);
            typeText.TabIndex = 7;
            typeText.Text = StringTable.StringAt37();
            typeText.AutoSize = false;
            typeText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            tablePanel.Controls.Add(typeText);
            // 
            // serverText
            // 
            serverText = new System.Windows.Forms.Label();
            serverText.AutoSize = true;
            serverText.Location = new System.Drawing.Point(0, 60);
            serverText.Name = StringTable.StringAt100();
            serverText.Size = new System.Drawing.Size(this.panelWidth, 20);
            serverText.TabIndex = 7;
            serverText.Text = StringTable.StringAt37();
            serverText.AutoSize = false;
            serverText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            tablePanel.Controls.Add(serverText);
            // 
            // oldVersionText
            // 
            oldVersionText = new System.Windows.Forms.Label();
            oldVersionText.AutoSize = true;
            oldVersionText.Location = new System.Drawing.Point(0, 80);
            oldVersionText.Name = StringTable.StringAt101();
            oldVersionText.Size = new System.Drawing.Size(this.panelWidth, 20);
            oldVersionText.TabIndex = 7;
            oldVersionText.Text = StringTable.StringAt37();
            oldVersionText.AutoSize = false;
            oldVersionText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            tablePanel.Controls.Add(oldVersionText);
            // 
            // iconImage
            // 
            iconImage = new System.Windows.Forms.PictureBox();
            iconImage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            iconImage.Image = global::AppStartup.Resources.LoadingImage();
            // Labels fill y 0 to 100 in 20-pixel strips. The image sits at y=102 with height 46,
            // ending at 148, inside the 160-pixel panel.
            iconImage.Location = new System.Drawing.Point(2, 130 - 28);
            iconImage.Name = StringTable.StringAt93();
            iconImage.Size = new System.Drawing.Size(this.panelWidth - 4, 46);
            iconImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            iconImage.TabIndex = 6;
            iconImage.TabStop = false;
            tablePanel.Controls.Add(iconImage);

            // The colour c is captured by the closure, so each panel keeps its own border colour
            // on every repaint.
            tablePanel.Paint += delegate (object sender, PaintEventArgs e)
            {
                // Draws the border around the whole panel, also when only part of it is repainted.
                System.Windows.Forms.ControlPaint.DrawBorder(e.Graphics, ((Control)sender).ClientRectangle, c, ButtonBorderStyle.Solid);
            };
            tablePanel.FixDesign(11);

            // All five labels share the panel's colour, matching its border.
            nameLabel.BackColor = c;
            createText.BackColor = c;
            typeText.BackColor = c;
            serverText.BackColor = c;
            oldVersionText.BackColor = c;

            scrollableControl.Controls.Add(tablePanel);

            return tablePanel;
        }

        /// <summary>
        /// Once cleared, any later MakeDone or SetLabelText call from a background worker fails on
        /// the dictionary lookup instead of touching disposed controls.
        /// </summary>
        private void DisplayConnectionInfo_FormClosing(object sender, FormClosingEventArgs e)
        {
            panelsList.Clear();
        }
    }
}
