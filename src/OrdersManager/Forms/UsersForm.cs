/*
 * Shows the current subscription's users in a grid and lets the user change each user's rights,
 * add users and remove users. The constructor builds the columns first and then starts an
 * asynchronous load from AzureUserApi that fills one row per user. Saving compares each row's
 * check boxes with the loaded Users list and sends only the changed rights to Main.UserDB as
 * formatted query strings. Adding and removing both reload the grid afterwards.
 */
using App.Localization;
using OrdersManager.DatabaseConnection;
using OrdersManager.Tools;
using OrdersManager.UserManagement;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace OrdersManager.Forms {
    public class UsersForm : Form {
        /// <summary>
        /// Holds the list from the last load. Save looks up each row's id here, so the rows and
        /// this list must come from the same load. If a load throws, the field keeps its earlier
        /// value, which is null on a first failure.
        /// </summary>
        private List<SubscriptionUser> Users;
        private System.ComponentModel.IContainer components;
        private DataGridView dgvMain;
        private MenuStrip msMain;
        private ToolStripMenuItem tsmiAddUser;
        private ToolStripMenuItem tsmiRemoveUser;
        private ToolStripMenuItem tsmiSave;
        private PictureBox pbMain;
        /// <summary>
        /// Maps each right to its grid column index. Save reads check boxes through it, and the
        /// cell painter uses its First and Last values as the lowest and highest right column.
        /// </summary>
        private readonly Dictionary<UserRights, Int32> ColumnIndex = new Dictionary<UserRights, Int32>();

        public UsersForm() {
            InitializeComponent();
            ControlHelpers.FixDesign(this);
            dgvMain.BackgroundColor = ConstantValues.BackgroundColor;
            // Columns must exist before rows are added, because UpdateDataGrid builds each row's
            // cells by position in this column order.
            this.InitializeDataGridViewColumns();
            this.UpdateDataGrid();
        }

        private void InitializeDataGridViewColumns() {
            ControlHelpers.SetDGVDisplay(dgvMain);
            dgvMain.DoubleBuffered();
            dgvMain.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.BottomCenter;
            dgvMain.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

            DataGridViewColumn IdColumn = new DataGridViewColumn(new DataGridViewTextBoxCell()) {
                Name = StringTable.StringAt180(),
                HeaderText = StringTable.StringAt180(),
                SortMode = DataGridViewColumnSortMode.Automatic,
                AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells,
                Visible = false,
                ReadOnly = true
            };
            dgvMain.Columns.Add(IdColumn);

            DataGridViewColumn loginColumn = new DataGridViewColumn(new DataGridViewTextBoxCell()) {
                Name = StringTable.StringAt181(),
                HeaderText = StringTable.StringAt181(),
                SortMode = DataGridViewColumnSortMode.Automatic,
                AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells,
                ReadOnly = true
            };
            dgvMain.Columns.Add(loginColumn);

            DataGridViewColumn emailColumn = new DataGridViewColumn(new DataGridViewTextBoxCell()) {
                Name = StringTable.StringAt182(),
                HeaderText = StringTable.StringAt182(),
                SortMode = DataGridViewColumnSortMode.Automatic,
                AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells,
                ReadOnly = true
            };
            dgvMain.Columns.Add(emailColumn);

            // Adds one check box column per right, in UserRightsNames order, named by the enum
            // value and headed by its translation. With three rights they take indexes 3, 4 and 5
            // after id, login and email, and the fill column gets 6.
            foreach (KeyValuePair<UserRights, string> rightNameTranslation in UserRightsInfo.UserRightsNames) {
                DataGridViewColumn rightColumn = new DataGridViewColumn(new DataGridViewCheckBoxCell()) {
                    Name = rightNameTranslation.Key.ToString(),
                    HeaderText = rightNameTranslation.Value,
                    SortMode = DataGridViewColumnSortMode.Automatic,
                    AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells
                };
                Int32 columnIndex = dgvMain.Columns.Add(rightColumn);
                this.ColumnIndex.Add(rightNameTranslation.Key, columnIndex);
            }

            DataGridViewColumn fillColumn = new DataGridViewColumn(new DataGridViewTextBoxCell()) {
                Name = StringTable.StringAt61(),
                HeaderText = StringTable.StringAt37(),
                AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill
            };
            dgvMain.Columns.Add(fillColumn);
        }

        /// <summary>
        /// Runs as async void on the UI thread. Rows are cleared before the await, so the grid
        /// stays empty while the request is pending.
        /// </summary>
        private async void UpdateDataGrid() {
            dgvMain.RowCount = 0;
            try {
                Users = await new AzureUserApi().GetSubscriptionUsers(UserInfo.CurrentUser.SubscriptionInfo.ApiKey);
            } catch (Exception ex) {
                MessageBox.Show(StringTable.GetText436() + ex.Message);
            }
            // A null list, left by a failed first load, is treated as empty so no rows are added.
            foreach (SubscriptionUser user in Users ?? new List<SubscriptionUser>()) {
                // Cells are added in column order, and the rights loop walks UserRightsNames in
                // the same order as the column setup, so each check box lands under its own
                // header.
                DataGridViewRow row = new DataGridViewRow { Height = dgvMain.RowTemplate.Height };

                Int32 index = row.Cells.Add(new DataGridViewTextBoxCell());
                row.Cells[index].Value = user.Id;

                index = row.Cells.Add(new DataGridViewTextBoxCell());
                row.Cells[index].Value = user.Login;

                index = row.Cells.Add(new DataGridViewTextBoxCell());
                row.Cells[index].Value = user.Email;

                foreach (KeyValuePair<UserRights, String> rightNameTranslation in UserRightsInfo.UserRightsNames) {
                    index = row.Cells.Add(new DataGridViewCheckBoxCell());
                    row.Cells[index].Value = user.UserRightsList.Contains(rightNameTranslation.Key);
                }

                // The main account's row is highlighted so it stands out.
                if (user.IsMainAccount) {
                    row.DefaultCellStyle.BackColor = System.Drawing.Color.CadetBlue;
                }
                dgvMain.Rows.Add(row);
            }
            // The loading image is added to the form's controls before the grid, which places it
            // on top. It is hidden only after the load finishes or fails.
            pbMain.Visible = false;
        }
        
        private void BtnSave_Click(Object sender, EventArgs e) {
            // Commits a pending check box edit, so the loop reads the value the user just clicked.
            dgvMain.EndEdit();

            List<String> queriesToUpdateUserRights = new List<String>();

            foreach (DataGridViewRow row in dgvMain.Rows) {
                Int32 id = (Int32)row.Cells[0].Value;
                // First throws if a row's id is not in Users.
                SubscriptionUser subscriptionUser = Users.First(user => user.Id == id);
                foreach (KeyValuePair<UserRights, Int32> columnNameToIndexPair in ColumnIndex) {
                    Boolean isChecked = (Boolean)row.Cells[columnNameToIndexPair.Value].Value;
                    // A query is produced only where the box differs from the loaded rights. For
                    // example, checking a missing right for user 7 yields format arguments (7,
                    // right, 1).
                    if (subscriptionUser.UserRightsList.Contains(columnNameToIndexPair.Key) != isChecked) {
                        queriesToUpdateUserRights.Add(String.Format(StringTable.StringAt183(), subscriptionUser.Id, columnNameToIndexPair.Key, isChecked ? 1 : 0));
                        // When the edited row is the signed-in user, their in-memory rights are
                        // updated as well, so the session reflects the change without signing in
                        // again.
                        if (UserInfo.CurrentUser.ID == id) {
                            if (isChecked && !UserInfo.CurrentUser.UserRights.Contains(columnNameToIndexPair.Key)) {
                                UserInfo.CurrentUser.UserRights.Add(columnNameToIndexPair.Key);
                            }
                            if (!isChecked && UserInfo.CurrentUser.UserRights.Contains(columnNameToIndexPair.Key)) {
                                UserInfo.CurrentUser.UserRights.Remove(columnNameToIndexPair.Key);
                            }
                        }
                    }
                }
            }
            // The database call happens only if something changed. The confirmation message and
            // Close run either way.
            if (queriesToUpdateUserRights.Any()) {
                Main.UserDB.UpdateUserRights(queriesToUpdateUserRights);
            }
            MessageBox.Show(StringTable.StringAt184());
            this.Close();
        }

        private void BtnAddUser_Click(Object sender, EventArgs e) {
            // The dialog is disposed by using, and the grid reloads only when the dialog returns
            // OK.
            using (var addUser = new HelperForms.AddUser()) {
                if (addUser.ShowDialog() == DialogResult.OK) {
                    this.UpdateDataGrid();
                }
            }
        }

        private async void BtnRemoveUser_Click(Object sender, EventArgs e) {
            if (dgvMain.SelectedRows.Count == 0 && dgvMain.SelectedCells.Count == 0) {
                MessageBox.Show(StringTable.GetText437());
                return;
            }
            // The target is the row of the first selected cell. Its hidden column 0 holds the id,
            // and column 1 holds the login shown in the prompt.
            DataGridViewRow row = dgvMain.Rows[dgvMain.SelectedCells[0].RowIndex];
            Int32 id = (Int32)row.Cells[0].Value;
            Object login = row.Cells[1].Value;
            // Button2 (No) is the default button, so pressing Enter does not delete.
            if (MessageBox.Show(String.Format(StringTable.GetText438(), login), StringTable.GetText439(),
                                MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.No) {
                return;
            }
            // The removal sends the signed-in user's API key, password hash and id. The reload
            // starts only after the removal completes.
            await Main.UserDB.RemoveUserWithId(id, UserInfo.CurrentUser.SubscriptionInfo.ApiKey, UserInfo.CurrentUser.PasswordHash, UserInfo.CurrentUser.ID);
            this.UpdateDataGrid();
        }

        /// <summary>
        /// Replaces the default drawing of check boxes in the rights columns with a flat box
        /// centred in the cell.
        /// </summary>
        private void dgvMain_PaintCheckBoxes(Object sender, DataGridViewCellPaintingEventArgs e) {
            if (e.ColumnIndex < ColumnIndex.First().Value) {
                return;
            }
            if (e.ColumnIndex > ColumnIndex.Last().Value) {
                return;
            }
            // A RowIndex of -1 is the header row, which keeps its normal text painting.
            if (e.RowIndex < 0) {
                return;
            }

            e.PaintBackground(e.CellBounds, true);
            // The box is as tall as the cell minus 2 and sits 1 pixel from the top. For a cell 100
            // wide and 22 high at X 300, the size is 20 and the left edge is 300+50-10=340.
            Int32 checkBoxHeight = e.CellBounds.Height - 2;
            ControlPaint.DrawCheckBox(e.Graphics,
                                      e.CellBounds.X + e.CellBounds.Width / 2 - checkBoxHeight / 2,
                                      e.CellBounds.Y + 1,
                                      checkBoxHeight,
                                      checkBoxHeight,
                                      (Boolean)e.FormattedValue
                                          ? ButtonState.Checked | ButtonState.Flat
                                          : ButtonState.Flat
                                     );
            // Setting Handled prevents the grid from drawing its own check box over this one.
            e.Handled = true;
        }

        protected override void Dispose(Boolean disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. It wires the three menu items to the add, remove and save handlers, and
        /// the grid's CellPainting to the check box painter.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UsersForm));
            this.dgvMain = new DataGridView();
            this.msMain = new MenuStrip();
            this.tsmiAddUser = new ToolStripMenuItem();
            this.tsmiRemoveUser = new ToolStripMenuItem();
            this.tsmiSave = new ToolStripMenuItem();
            this.pbMain = new PictureBox();
            ((System.ComponentModel.ISupportInitialize)this.dgvMain).BeginInit();
            this.msMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.pbMain).BeginInit();
            this.SuspendLayout();
            // 
            // dgvMain
            // 
            this.dgvMain.AllowUserToAddRows = false;
            this.dgvMain.AllowUserToDeleteRows = false;
            this.dgvMain.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvMain.Dock = DockStyle.Fill;
            this.dgvMain.Location = new System.Drawing.Point(0, 24);
            this.dgvMain.Name = StringTable.StringAt185();
            this.dgvMain.Size = new System.Drawing.Size(800, 426);
            this.dgvMain.TabIndex = 0;
            this.dgvMain.CellPainting += new DataGridViewCellPaintingEventHandler(this.dgvMain_PaintCheckBoxes);
            // 
            // msMain
            // 
            this.msMain.Items.AddRange(new ToolStripItem[] { this.tsmiAddUser, this.tsmiRemoveUser, this.tsmiSave });
            this.msMain.Location = new System.Drawing.Point(0, 0);
            this.msMain.Name = StringTable.StringAt186();
            this.msMain.Size = new System.Drawing.Size(800, 24);
            this.msMain.TabIndex = 1;
            this.msMain.Text = StringTable.StringAt78();
            // 
            // tsmiAddUser
            // 
            this.tsmiAddUser.Name = StringTable.StringAt187();
            this.tsmiAddUser.Size = new System.Drawing.Size(120, 20);
            this.tsmiAddUser.Text = StringTable.StringAt188();
            this.tsmiAddUser.Click += new EventHandler(this.BtnAddUser_Click);
            // 
            // tsmiRemoveUser
            // 
            this.tsmiRemoveUser.Name = StringTable.StringAt189();
            this.tsmiRemoveUser.Size = new System.Drawing.Size(116, 20);
            this.tsmiRemoveUser.Text = StringTable.StringAt190();
            this.tsmiRemoveUser.Click += new EventHandler(this.BtnRemoveUser_Click);
            // 
            // tsmiSave
            // 
            this.tsmiSave.Name = StringTable.StringAt191();
            this.tsmiSave.Size = new System.Drawing.Size(95, 20);
            this.tsmiSave.Text = StringTable.StringAt192();
            this.tsmiSave.Click += new EventHandler(this.BtnSave_Click);
            // 
            // pbMain
            // 
            this.pbMain.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.pbMain.BackgroundImageLayout = ImageLayout.Center;
            this.pbMain.Image = AppStartup.Resources.LoadingImage();
            this.pbMain.Location = new System.Drawing.Point(0, 0);
            this.pbMain.Name = StringTable.StringAt93();
            this.pbMain.Size = new System.Drawing.Size(800, 450);
            this.pbMain.SizeMode = PictureBoxSizeMode.CenterImage;
            this.pbMain.TabIndex = 23;
            this.pbMain.TabStop = false;
            // 
            // UsersForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Controls.Add(this.pbMain);
            this.Controls.Add(this.dgvMain);
            this.Controls.Add(this.msMain);
            this.Icon = (System.Drawing.Icon)resources.GetObject(StringTable.StringAt16());
            this.MainMenuStrip = this.msMain;
            this.Name = StringTable.StringAt193();
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = StringTable.StringAt9();
            ((System.ComponentModel.ISupportInitialize)this.dgvMain).EndInit();
            this.msMain.ResumeLayout(false);
            this.msMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)this.pbMain).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
