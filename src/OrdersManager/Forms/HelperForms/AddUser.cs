/*
 * Collects a login, password and display name and asks Main.UserDB.CreateUser to register a new
 * account. The new account also gets values copied from UserInfo.CurrentUser, a string from
 * StringTable and a machine fingerprint. The whole form is disabled while the call is awaited. A
 * successful call shows a message and returns OK to the caller. A false result or any exception
 * shows an error box containing the exception text.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using App.Localization;
using AppStartup;
using OrdersManager.Tools;
using OrdersManager.UserManagement;

namespace OrdersManager.Forms.HelperForms;

public class AddUser : Form
{
	private IContainer components;

	private Label nameLabel;

	private TextBox nameTextBox;

	private Label passwordLabel;

	private TextBox passwordTextBox;

	private Label loginLabel;

	private TextBox loginTextBox;

	private Button createButton;

	private Label infoLabel;

	public AddUser()
	{
		InitializeComponent();
		ControlHelpers.FixDesign(this);
		// Only direct children of the form are visited, which here covers every label, since all
		// controls are added straight to the form.
		foreach (object control in base.Controls)
		{
			Label label = control as Label;
			if (label != null)
			{
				label.Font = new Font(StringTable.StringAt53(), 9f);
			}
			CheckBox checkBox = control as CheckBox;
			if (checkBox != null)
			{
				checkBox.Font = new Font(StringTable.StringAt53(), 9f);
			}
		}
	}

	private async void CreateButtonClick(object sender, EventArgs e)
	{
		try
		{
			Enabled = false;
			// RegulationAccept, NewsletterAccept, SubscriptionID and CompanyID are copied from the
			// signed-in user rather than entered on this form.
			bool created = await Main.UserDB.CreateUser(loginTextBox.Text, passwordTextBox.Text, nameTextBox.Text, UserInfo.CurrentUser.RegulationAccept, UserInfo.CurrentUser.NewsletterAccept, StringTable.StringAt37(), MachineFingerprint.ComputeFingerprint(), UserInfo.CurrentUser.SubscriptionInfo.SubscriptionID, UserInfo.CurrentUser.SubscriptionInfo.CompanyID);
			if (!created)
			{
				// Turning a false result into an exception lets both failure paths share the catch
				// block's error message.
				throw new Exception(@"User not created");
			}
			MessageBox.Show(StringTable.GetText463());
			// Setting DialogResult closes a modally shown dialog, so OK is reported only when
			// CreateUser returned true.
			base.DialogResult = DialogResult.OK;
		}
		catch (Exception ex)
		{
			// The temporary TopMost owner keeps the error box above other windows and is disposed
			// once the box is dismissed.
			using (Form owner = new Form
			{
				TopMost = true
			})
			{
				MessageBox.Show(owner, StringTable.GetText445() + ex.Message);
			}
		}
		// This runs after success and after failure, so a failed attempt leaves the form editable
		// for another try.
		Enabled = true;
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
		this.nameLabel = new Label();
		this.nameTextBox = new TextBox();
		this.passwordLabel = new Label();
		this.passwordTextBox = new TextBox();
		this.loginLabel = new Label();
		this.loginTextBox = new TextBox();
		this.createButton = new Button();
		this.infoLabel = new Label();
		base.SuspendLayout();
		this.nameLabel.Location = new Point(6, 64);
		this.nameLabel.Name = StringTable.StringAt98();
		this.nameLabel.Size = new Size(104, 17);
		this.nameLabel.TabIndex = 35;
		this.nameLabel.Text = StringTable.StringAt200();
		this.nameLabel.TextAlign = ContentAlignment.MiddleRight;
		this.nameTextBox.Location = new Point(115, 64);
		this.nameTextBox.Name = StringTable.StringAt270();
		this.nameTextBox.Size = new Size(252, 20);
		this.nameTextBox.TabIndex = 34;
		this.passwordLabel.Location = new Point(46, 38);
		this.passwordLabel.Name = StringTable.StringAt113();
		this.passwordLabel.Size = new Size(66, 17);
		this.passwordLabel.TabIndex = 33;
		this.passwordLabel.Text = StringTable.StringAt114();
		this.passwordLabel.TextAlign = ContentAlignment.MiddleRight;
		this.passwordTextBox.Location = new Point(115, 38);
		this.passwordTextBox.Name = StringTable.StringAt115();
		this.passwordTextBox.Size = new Size(252, 20);
		this.passwordTextBox.TabIndex = 31;
		this.passwordTextBox.UseSystemPasswordChar = true;
		this.loginLabel.Location = new Point(50, 12);
		this.loginLabel.Name = StringTable.StringAt116();
		this.loginLabel.Size = new Size(63, 17);
		this.loginLabel.TabIndex = 32;
		this.loginLabel.Text = StringTable.StringAt117();
		this.loginLabel.TextAlign = ContentAlignment.MiddleRight;
		this.loginTextBox.Location = new Point(115, 12);
		this.loginTextBox.Name = StringTable.StringAt118();
		this.loginTextBox.Size = new Size(252, 20);
		this.loginTextBox.TabIndex = 30;
		this.createButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		this.createButton.Location = new Point(224, 163);
		this.createButton.Name = StringTable.StringAt111();
		this.createButton.Size = new Size(143, 62);
		this.createButton.TabIndex = 36;
		this.createButton.Text = StringTable.StringAt271();
		this.createButton.UseVisualStyleBackColor = true;
		this.createButton.Click += CreateButtonClick;
		this.infoLabel.Location = new Point(12, 108);
		this.infoLabel.Name = StringTable.StringAt7();
		this.infoLabel.Size = new Size(355, 53);
		this.infoLabel.TabIndex = 37;
		this.infoLabel.Text = StringTable.StringAt272();
		base.AutoScaleDimensions = new SizeF(6f, 13f);
		base.AutoScaleMode = AutoScaleMode.Font;
		base.ClientSize = new Size(383, 237);
		base.Controls.Add(this.infoLabel);
		base.Controls.Add(this.createButton);
		base.Controls.Add(this.nameLabel);
		base.Controls.Add(this.nameTextBox);
		base.Controls.Add(this.passwordLabel);
		base.Controls.Add(this.passwordTextBox);
		base.Controls.Add(this.loginLabel);
		base.Controls.Add(this.loginTextBox);
		base.Name = StringTable.StringAt273();
		base.ShowIcon = false;
		base.Text = StringTable.StringAt273();
		base.ResumeLayout(false);
		base.PerformLayout();
	}
}
