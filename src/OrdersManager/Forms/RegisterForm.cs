/*
 * A Windows Forms dialog that either registers a new user or, when built with the change-password
 * flag, changes an existing user's password. The constructor picks the mode and hides the
 * registration-only controls in change-password mode. The button handler validates input, shows
 * the loading image, awaits the user API and reports the outcome through DialogResult. OK or Yes
 * closes the modal dialog, while None keeps it open for another try.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using OrdersManager.DatabaseConnection;
using System.Text.RegularExpressions;
using OrdersManager.Forms.HelperForms;
using OrdersManager.Tools;
using AppStartup;
using App.Localization;

namespace OrdersManager.Forms
{
    public class RegisterForm : Form
    {
        /// <summary>
        /// Set only by the constructor. It turns off the agreement check and the email check in the
        /// button handler, and it sends the handler down the ChangePassword branch.
        /// </summary>
        private bool _changePassword;

        private IContainer components;
        private Button button1;
        private LinkLabel linkLabel1;
        private Label label4;
        private TextBox textBox3;
        private Label label3;
        private TextBox textBox4;
        private Label label2;
        private TextBox textBox2;
        private Label label1;
        private TextBox textBox1;
        private CheckBox Options_checkBox1;
        private CheckBox Options_checkBox2;
        private Label label6;
        private TextBox textBox8;
        private PictureBox pictureBox1;

        #region Agreement

        private void LinkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            new ShowTextForm(@"Дополнительное соглашение", Resources.AgreementText())
                .ShowDialog();
        }

        #endregion

        #region Registration

        //OnClick
        private async void Button1_Click(object sender, EventArgs e)
        {
            // The agreement checkbox is hidden in change-password mode, so it is only required
            // when registering.
            if (!_changePassword && !Options_checkBox1.Checked)
            {
                MessageBox.Show(@"Ознакомьтесь с дополнительным соглашением, что бы продолжить.");
                return;
            }

            IUserApi api = new AzureUserApi();
            // The email is lowercased and written back to the box before the regex check and
            // before it is sent, so the user sees the value that is actually used.
            textBox3.Text = textBox3.Text.ToLower();
            // Only an empty login is rejected; a login of only spaces passes.
            if (textBox1.Text.Length < 1)
            {
                MessageBox.Show(@"Логин не указан.");
                return;
            }

            // Two empty password boxes are equal, so this check alone does not reject a blank
            // password.
            if (textBox2.Text != textBox4.Text)
            {
                MessageBox.Show(@"Пароли не совпадают.");
                return;
            }

            pictureBox1.Visible = true;

            // This branch returns before the email check. On success the button stays disabled and
            // the image stays visible, because setting OK closes the dialog.
            if (_changePassword)
            {
                button1.Enabled = false;
                if (!await api.ChangePassword(textBox1.Text, textBox2.Text))
                {
                    DialogResult = DialogResult.None;
                    MessageBox.Show(@"Ошибочное имя или пароль.");
                    button1.Enabled = true;
                    pictureBox1.Visible = false;
                }

                else
                {
                    DialogResult = DialogResult.OK;
                }

                return;
            }

            if (!rx.IsMatch(textBox3.Text))
            {
                MessageBox.Show(@"Неверный email.");
                pictureBox1.Visible = false;
                return;
            }

            button1.Enabled = false;
            // The same checkbox that must be checked to proceed is also sent as
            // regulationsAccept, so this value is always true by the time CreateUser is
            // called.
            var regulationsAccept = Options_checkBox1.Checked;
            var newsletterAccept = Options_checkBox2.Checked;

            try
            {
                if (await api.CreateUser(textBox1.Text, textBox2.Text, textBox3.Text,
                    regulationsAccept, newsletterAccept, textBox8.Text, MachineFingerprint.ComputeFingerprint(), -1, -1))
                {
                    DialogResult = DialogResult.OK;
                }

                else
                {
                    // A false result maps to Yes rather than OK, so the caller can tell the two
                    // outcomes apart. Either one closes the dialog.
                    DialogResult = DialogResult.Yes;
                }
            }

            catch (Exception ex)
            {
                // A temporary TopMost owner keeps the error box in front of other windows; the
                // using block disposes that owner afterwards.
                using (var owner = new Form { TopMost = true })
                    MessageBox.Show(owner, @"Failed to create user with error: " + ex.Message);
                DialogResult = DialogResult.None;
            }

            // Reached after success or failure; after an exception, DialogResult is None, so the
            // dialog stays open with the button enabled again.
            button1.Enabled = true;
            pictureBox1.Visible = false;
        }

        #endregion

        public RegisterForm(bool changePassword = false)
        {
            if (!changePassword)
            {
                try
                {
                    // A failed ping only shows a message; the form is still built and can still be
                    // used.
                    new AzureUserApi().PingAzureFunctions();
                }
                catch (Exception)
                {
                    MessageBox.Show("Регистрация не возможна, так как Azure Functions неактивны.\n\n"
                    + @"Обратитесь по ссылке ниже, для получения информации и активации.");
                }
            }

            InitializeComponent();
            // Moves the loading image from its designer position to the top-left corner.
            pictureBox1.Location = new Point(1, 1);
            ControlHelpers.FixDesign(this, 0);

            // Only top-level controls are visited. LinkLabel derives from Label, so the link also
            // gets the Verdana font.
            foreach (var c in Controls)
            {
                if (c is Label label)
                {
                    label.Font = new Font(@"Verdana", 9);
                }

                if (c is CheckBox box)
                {
                    box.Font = new Font(@"Verdana", 9);
                }
            }

            // Hides the email, extra-field and agreement controls, then shrinks the form to fit
            // the fields that remain.
            if (changePassword)
            {
                _changePassword = true;
                button1.Enabled = true;
                textBox3.Visible = false;
                textBox8.Visible = false;
                label4.Visible = false;

                linkLabel1.Visible = false;
                Options_checkBox1.Visible = false;
                Options_checkBox2.Visible = false;
                label6.Visible = false;
                Height = 170;
                button1.Text = @"Сменить";
                Text = @"Сменить пароль";
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.button1 = new Button();
            this.linkLabel1 = new LinkLabel();
            this.label4 = new Label();
            this.textBox3 = new TextBox();
            this.label3 = new Label();
            this.textBox4 = new TextBox();
            this.label2 = new Label();
            this.textBox2 = new TextBox();
            this.label1 = new Label();
            this.textBox1 = new TextBox();
            this.Options_checkBox1 = new CheckBox();
            this.Options_checkBox2 = new CheckBox();
            this.label6 = new Label();
            this.textBox8 = new TextBox();
            this.pictureBox1 = new PictureBox();
            ((ISupportInitialize)this.pictureBox1).BeginInit();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.button1.Location = new Point(253, 211);
            this.button1.Name = StringTable.StringAt111();
            this.button1.Size = new Size(143, 62);
            this.button1.TabIndex = 30;
            this.button1.Text = StringTable.StringAt197();
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.Button1_Click);
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Location = new Point(265, 146);
            this.linkLabel1.Name = StringTable.StringAt198();
            this.linkLabel1.Size = new Size(66, 13);
            this.linkLabel1.TabIndex = 20;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = StringTable.StringAt199();
            this.linkLabel1.LinkClicked += new LinkLabelLinkClickedEventHandler(this.LinkLabel1_LinkClicked);
            // 
            // label4
            // 
            this.label4.Location = new Point(35, 86);
            this.label4.Name = StringTable.StringAt98();
            this.label4.Size = new Size(104, 17);
            this.label4.TabIndex = 29;
            this.label4.Text = StringTable.StringAt200();
            this.label4.TextAlign = ContentAlignment.MiddleRight;
            // 
            // textBox3
            // 
            this.textBox3.Location = new Point(144, 86);
            this.textBox3.Name = StringTable.StringAt201();
            this.textBox3.Size = new Size(252, 20);
            this.textBox3.TabIndex = 28;
            // 
            // label3
            // 
            this.label3.Location = new Point(35, 60);
            this.label3.Name = StringTable.StringAt7();
            this.label3.Size = new Size(105, 17);
            this.label3.TabIndex = 27;
            this.label3.Text = StringTable.StringAt202();
            this.label3.TextAlign = ContentAlignment.MiddleRight;
            // 
            // textBox4
            // 
            this.textBox4.Location = new Point(143, 60);
            this.textBox4.Name = StringTable.StringAt203();
            this.textBox4.Size = new Size(252, 20);
            this.textBox4.TabIndex = 26;
            this.textBox4.UseSystemPasswordChar = true;
            // 
            // label2
            // 
            this.label2.Location = new Point(74, 34);
            this.label2.Name = StringTable.StringAt113();
            this.label2.Size = new Size(66, 17);
            this.label2.TabIndex = 25;
            this.label2.Text = StringTable.StringAt114();
            this.label2.TextAlign = ContentAlignment.MiddleRight;
            // 
            // textBox2
            // 
            this.textBox2.Location = new Point(143, 34);
            this.textBox2.Name = StringTable.StringAt115();
            this.textBox2.Size = new Size(252, 20);
            this.textBox2.TabIndex = 23;
            this.textBox2.UseSystemPasswordChar = true;
            // 
            // label1
            // 
            this.label1.Location = new Point(78, 8);
            this.label1.Name = StringTable.StringAt116();
            this.label1.Size = new Size(63, 17);
            this.label1.TabIndex = 24;
            this.label1.Text = StringTable.StringAt117();
            this.label1.TextAlign = ContentAlignment.MiddleRight;
            // 
            // textBox1
            // 
            this.textBox1.Location = new Point(143, 8);
            this.textBox1.Name = StringTable.StringAt118();
            this.textBox1.Size = new Size(252, 20);
            this.textBox1.TabIndex = 22;
            // 
            // Options_checkBox1
            // 
            this.Options_checkBox1.AutoSize = true;
            this.Options_checkBox1.Location = new Point(18, 145);
            this.Options_checkBox1.Name = StringTable.StringAt204();
            this.Options_checkBox1.Size = new Size(218, 17);
            this.Options_checkBox1.TabIndex = 21;
            this.Options_checkBox1.Text = StringTable.StringAt205();
            this.Options_checkBox1.UseVisualStyleBackColor = true;
            // 
            // Options_checkBox2
            // 
            this.Options_checkBox2.Location = new Point(18, 168);
            this.Options_checkBox2.Name = StringTable.StringAt206();
            this.Options_checkBox2.Size = new Size(377, 38);
            this.Options_checkBox2.TabIndex = 19;
            this.Options_checkBox2.Text = StringTable.StringAt207();
            this.Options_checkBox2.UseVisualStyleBackColor = true;
            // 
            // label6
            // 
            this.label6.Location = new Point(15, 112);
            this.label6.Name = StringTable.StringAt137();
            this.label6.Size = new Size(124, 17);
            this.label6.TabIndex = 32;
            this.label6.Text = StringTable.StringAt208();
            this.label6.TextAlign = ContentAlignment.MiddleRight;
            // 
            // textBox8
            // 
            this.textBox8.Location = new Point(144, 112);
            this.textBox8.Name = StringTable.StringAt209();
            this.textBox8.Size = new Size(252, 20);
            this.textBox8.TabIndex = 31;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.pictureBox1.BackgroundImageLayout = ImageLayout.Center;
            this.pictureBox1.Image = Resources.LoadingImage();
            this.pictureBox1.Location = new Point(-319, 221);
            this.pictureBox1.Name = StringTable.StringAt93();
            this.pictureBox1.Size = new Size(410, 285);
            this.pictureBox1.SizeMode = PictureBoxSizeMode.CenterImage;
            this.pictureBox1.TabIndex = 33;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Visible = false;
            // 
            // RegisterForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(412, 285);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.textBox8);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.linkLabel1);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.textBox3);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textBox4);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBox2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.Options_checkBox1);
            this.Controls.Add(this.Options_checkBox2);
            this.Name = StringTable.StringAt211();
            this.ShowIcon = false;
            this.Text = StringTable.StringAt112();
            ((ISupportInitialize)this.pictureBox1).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// A static field, so all instances share one compiled pattern.
        /// </summary>
        private static readonly Regex rx = new Regex(@".+\@.+\..+");
    }
}
