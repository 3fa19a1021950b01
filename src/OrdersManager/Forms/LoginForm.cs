/*
 * A Windows Forms login dialog that shows a busy image while a background task creates an
 * application-data folder, makes it the working directory and checks for updates, ending the
 * process if that check returns false. The login button awaits a sign-in call with the Login and
 * Register buttons disabled and closes the form with DialogResult.OK on success. The register and
 * change-password buttons hide this form while a modal RegisterForm runs, then show it again.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using AppStartup;
using OrdersManager.DatabaseConnection;
using OrdersManager.Tools;
using OrdersManager.UserManagement;

namespace OrdersManager.Forms
{
    public class LoginForm : Form
    {
        private IContainer components;
        private Button changePasswordButton;
        private Button registerButton;
        private Label passwordLabel;
        private TextBox passwordTextBox;
        private Label usernameLabel;
        private TextBox usernameTextBox;
        private Button loginButton;
        private PictureBox busyPictureBox;

        /// <summary>
        /// Initializes new form with progress bar visible
        /// </summary>
        public LoginForm()
        {
            this.InitializeComponent();

            ControlHelpers.FixDesign(this);

            this.busyPictureBox.Visible = true;

            // ContinueWith without options runs UiOperations whether initialization succeeded or
            // threw, so the busy image is hidden in both cases.
            Task.Run(this.InitializeApplication).ContinueWith(this.UiOperations);
        }

        /// <summary>
        /// Initializes application, makes neccessary folders and checks for updates
        /// </summary>
        private async Task InitializeApplication()
        {
            string appData = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "NorbeVelPager");

            if (!Directory.Exists(appData))
            {
                Directory.CreateDirectory(appData);
            }
            // Relative paths used later in the process then resolve inside this folder.
            Directory.SetCurrentDirectory(appData);

            if (! await UpdateChecker.CheckForUpdatesAsync())
            {
                // Exits with code -1 before the user can sign in.
                Environment.Exit(-1);
            }
        }

        /// <summary>
        /// UI Operations after startup
        /// </summary>
        private void UiOperations(Task task)
        {
            // The continuation may run off the UI thread, so the change is marshalled back to it.
            this.busyPictureBox.InvokeOnUiThreadIfRequired(() => this.busyPictureBox.Visible = false);
        }

        private async void LoginButton_Click(object sender, EventArgs e)
        {
            // The busy image is sized over the whole client area and added first to Controls, so
            // it sits in front of the other controls.
            this.busyPictureBox.Visible = true;

            this.loginButton.Enabled = false;
            this.registerButton.Enabled = false;

            // Buttons stay disabled while awaiting so a second click cannot start a parallel
            // sign-in; a failed call enables them again and is told to the user.
            bool isLoginSuccessful;
            try
            {
                isLoginSuccessful = await UserMethods.SetCurrentUser(this.usernameTextBox.Text, this.passwordTextBox.Text, new AzureUserApi());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                // The finally block still runs before this return, so the buttons are enabled
                // again.
                return;
            }
            finally
            {
                this.loginButton.Enabled = true;
                this.registerButton.Enabled = true;

                this.busyPictureBox.Visible = false;
            }

            if (!isLoginSuccessful)
            {
                MessageBox.Show(@"Username or password is incorrect");
                // Only the password is cleared; the username stays for the next try.
                this.passwordTextBox.Text = string.Empty;
                return;
            }

            // Tells the code that called ShowDialog that a user is now signed in.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void RegisterButton_Click(object sender, EventArgs e)
        {
            this.Visible = false;

            // OK means the user was created, Yes means it waits for approval, and any other result
            // is shown as not created.
            switch (new RegisterForm (false).ShowDialog())
            {
                case DialogResult.OK:
                    MessageBox.Show(@"User Created");
                    break;
                case DialogResult.Yes:
                    MessageBox.Show(@"Please wait until administrator approves your registration request. After that you will be able to login.");
                    break;
                default:
                    MessageBox.Show(@"User not created");
                    break;
            }
            this.Visible = true;
        }

        private void ChangePasswordButton_Click(object sender, EventArgs e)
        {
            this.Visible = false;

            // Only OK is reported; any other result closes silently.
            if (new RegisterForm(true).ShowDialog() == DialogResult.OK)
            {
                MessageBox.Show(@"Password changed");
            }
            this.Visible = true;
        }

        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so it can be null here.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(LoginForm));
            this.changePasswordButton = new Button();
            this.registerButton = new Button();
            this.passwordLabel = new Label();
            this.passwordTextBox = new TextBox();
            this.usernameLabel = new Label();
            this.usernameTextBox = new TextBox();
            this.loginButton = new Button();
            this.busyPictureBox = new PictureBox();
            ((ISupportInitialize)this.busyPictureBox).BeginInit();
            this.SuspendLayout();
            // 
            // changePasswordButton
            // 
            this.changePasswordButton.Location = new Point(215, 152);
            this.changePasswordButton.Name = "changePasswordButton";
            this.changePasswordButton.Size = new Size(145, 62);
            this.changePasswordButton.TabIndex = 20;
            this.changePasswordButton.Text = "Change password";
            this.changePasswordButton.UseVisualStyleBackColor = true;
            this.changePasswordButton.Click += new EventHandler(this.ChangePasswordButton_Click);
            // 
            // registerButton
            // 
            this.registerButton.Location = new Point(215, 78);
            this.registerButton.Name = "registerButton";
            this.registerButton.Size = new Size(145, 62);
            this.registerButton.TabIndex = 19;
            this.registerButton.Text = "Register";
            this.registerButton.UseVisualStyleBackColor = true;
            this.registerButton.Click += new EventHandler(this.RegisterButton_Click);
            // 
            // passwordLabel
            // 
            this.passwordLabel.AutoSize = true;
            this.passwordLabel.Location = new Point(12, 76);
            this.passwordLabel.Name = "passwordLabel";
            this.passwordLabel.Size = new Size(39, 13);
            this.passwordLabel.TabIndex = 17;
            this.passwordLabel.Text = "Password";
            // 
            // passwordTextBox
            // 
            this.passwordTextBox.Location = new Point(12, 106);
            this.passwordTextBox.Name = "passwordTextBox";
            this.passwordTextBox.Size = new Size(197, 20);
            this.passwordTextBox.TabIndex = 14;
            this.passwordTextBox.UseSystemPasswordChar = true;
            // 
            // usernameLabel
            // 
            this.usernameLabel.AutoSize = true;
            this.usernameLabel.Location = new Point(12, 9);
            this.usernameLabel.Name = "usernameLabel";
            this.usernameLabel.Size = new Size(36, 13);
            this.usernameLabel.TabIndex = 15;
            this.usernameLabel.Text = "Username";
            // 
            // usernameTextBox
            // 
            this.usernameTextBox.Location = new Point(12, 39);
            this.usernameTextBox.Name = "usernameTextBox";
            this.usernameTextBox.Size = new Size(197, 20);
            this.usernameTextBox.TabIndex = 13;
            // 
            // loginButton
            // 
            this.loginButton.Location = new Point(215, 4);
            this.loginButton.Name = "loginButton";
            this.loginButton.Size = new Size(145, 62);
            this.loginButton.TabIndex = 16;
            this.loginButton.Text = "Login";
            this.loginButton.UseVisualStyleBackColor = true;
            this.loginButton.Click += new EventHandler(this.LoginButton_Click);
            // 
            // busyPictureBox
            // 
            this.busyPictureBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.busyPictureBox.Image = Resources.LoadingImage();
            this.busyPictureBox.Location = new Point(2, -3);
            this.busyPictureBox.Name = "busyPictureBox";
            this.busyPictureBox.Size = new Size(369, 223);
            this.busyPictureBox.SizeMode = PictureBoxSizeMode.CenterImage;
            this.busyPictureBox.TabIndex = 21;
            this.busyPictureBox.TabStop = false;
            this.busyPictureBox.Visible = false;
            // 
            // LoginForm
            // 
            this.AcceptButton = this.loginButton;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(372, 227);
            this.Controls.Add(this.busyPictureBox);
            this.Controls.Add(this.changePasswordButton);
            this.Controls.Add(this.registerButton);
            this.Controls.Add(this.passwordLabel);
            this.Controls.Add(this.passwordTextBox);
            this.Controls.Add(this.usernameLabel);
            this.Controls.Add(this.usernameTextBox);
            this.Controls.Add(this.loginButton);
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.Name = "LoginForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Login";
            ((ISupportInitialize)this.busyPictureBox).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
