/*
 * Lets the user send feedback made of a subject, a message and contact details through
 * Main.UserDB.SendFeedback. The result is reported with a success or failure message, and the form
 * closes after either outcome. A link label opens an address taken from StringTable. After the
 * shared design fix, the constructor makes three labels smaller.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using App.Localization;
using OrdersManager.Tools;

namespace OrdersManager.Forms.HelperForms;

public class ContactForm : Form
{
	private IContainer components;

	private Button sendButton;

	private TextBox subjectTextBox;

	private Label subjectLabel;

	private TextBox messageTextBox;

	private Label messageLabel;

	private TextBox contactTextBox;

	private Label contactLabel;

	private Label headerLabel;

	private Label noteLabel;

	private LinkLabel websiteLinkLabel;

	public ContactForm()
	{
		InitializeComponent();
		ControlHelpers.FixDesign(this);
		// Each font shrinks by 4 units from its current size, so a 12-point font becomes 8. This
		// runs after FixDesign, so it shrinks whatever font FixDesign leaves in place.
		headerLabel.Font = new Font(headerLabel.Font.FontFamily, headerLabel.Font.Size - 4f);
		noteLabel.Font = new Font(noteLabel.Font.FontFamily, noteLabel.Font.Size - 4f);
		websiteLinkLabel.Font = new Font(websiteLinkLabel.Font.FontFamily, websiteLinkLabel.Font.Size - 4f);
	}

	private void WebsiteLinkLabelLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
	{
		// Where the system can't open the address, the window stays open.
		try { Process.Start(StringTable.StringAt274()); } catch (Win32Exception) { }
	}

	private async void SendButtonClick(object sender, EventArgs e)
	{
		// Disabling the button stops a second send while the request is pending. It is never
		// re-enabled because the form closes afterwards.
		this.sendButton.Enabled = false;
		if (await Main.UserDB.SendFeedback(messageTextBox.Text, contactTextBox.Text, subjectTextBox.Text))
		{
			Extensions.ShowMessageOnMainThread(StringTable.GetText464());
		}
		else
		{
			Extensions.ShowMessageOnMainThread(StringTable.GetText465());
		}
		Close();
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
		ComponentResourceManager resources = new ComponentResourceManager(typeof(ContactForm));
		this.sendButton = new Button();
		this.subjectTextBox = new TextBox();
		this.subjectLabel = new Label();
		this.messageTextBox = new TextBox();
		this.messageLabel = new Label();
		this.contactTextBox = new TextBox();
		this.contactLabel = new Label();
		this.headerLabel = new Label();
		this.noteLabel = new Label();
		this.websiteLinkLabel = new LinkLabel();
		base.SuspendLayout();
		this.sendButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		this.sendButton.Location = new Point(626, 453);
		this.sendButton.Name = StringTable.StringAt12();
		this.sendButton.Size = new Size(117, 72);
		this.sendButton.TabIndex = 5;
		this.sendButton.Text = StringTable.StringAt275();
		this.sendButton.UseVisualStyleBackColor = true;
		this.sendButton.Click += SendButtonClick;
		this.subjectTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		this.subjectTextBox.Location = new Point(159, 162);
		this.subjectTextBox.Name = StringTable.StringAt276();
		this.subjectTextBox.Size = new Size(440, 20);
		this.subjectTextBox.TabIndex = 9;
		this.subjectLabel.Location = new Point(15, 151);
		this.subjectLabel.Name = StringTable.StringAt137();
		this.subjectLabel.Size = new Size(135, 41);
		this.subjectLabel.TabIndex = 12;
		this.subjectLabel.Text = StringTable.StringAt277();
		this.subjectLabel.TextAlign = ContentAlignment.MiddleRight;
		this.messageTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		this.messageTextBox.Location = new Point(159, 209);
		this.messageTextBox.Multiline = true;
		this.messageTextBox.Name = StringTable.StringAt278();
		this.messageTextBox.ScrollBars = ScrollBars.Vertical;
		this.messageTextBox.Size = new Size(440, 316);
		this.messageTextBox.TabIndex = 10;
		this.messageLabel.Location = new Point(15, 198);
		this.messageLabel.Name = StringTable.StringAt98();
		this.messageLabel.Size = new Size(135, 41);
		this.messageLabel.TabIndex = 11;
		this.messageLabel.Text = StringTable.StringAt279();
		this.messageLabel.TextAlign = ContentAlignment.MiddleRight;
		this.contactTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		this.contactTextBox.Location = new Point(159, 121);
		this.contactTextBox.Name = StringTable.StringAt280();
		this.contactTextBox.Size = new Size(440, 20);
		this.contactTextBox.TabIndex = 8;
		this.contactLabel.Location = new Point(15, 110);
		this.contactLabel.Name = StringTable.StringAt7();
		this.contactLabel.Size = new Size(135, 41);
		this.contactLabel.TabIndex = 13;
		this.contactLabel.Text = StringTable.StringAt281();
		this.contactLabel.TextAlign = ContentAlignment.MiddleRight;
		this.headerLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		this.headerLabel.Location = new Point(12, 9);
		this.headerLabel.Name = StringTable.StringAt6();
		this.headerLabel.Size = new Size(731, 75);
		this.headerLabel.TabIndex = 14;
		this.headerLabel.Text = resources.GetString(StringTable.StringAt282());
		this.noteLabel.Location = new Point(15, 276);
		this.noteLabel.Name = StringTable.StringAt283();
		this.noteLabel.Size = new Size(138, 129);
		this.noteLabel.TabIndex = 15;
		this.noteLabel.Text = StringTable.StringAt284();
		this.websiteLinkLabel.AutoSize = true;
		this.websiteLinkLabel.Location = new Point(12, 433);
		this.websiteLinkLabel.Name = StringTable.StringAt285();
		this.websiteLinkLabel.Size = new Size(98, 13);
		this.websiteLinkLabel.TabIndex = 16;
		this.websiteLinkLabel.TabStop = true;
		this.websiteLinkLabel.Text = StringTable.StringAt286();
		this.websiteLinkLabel.LinkClicked += WebsiteLinkLabelLinkClicked;
		base.AutoScaleDimensions = new SizeF(6f, 13f);
		base.AutoScaleMode = AutoScaleMode.Font;
		base.ClientSize = new Size(755, 537);
		base.Controls.Add(this.websiteLinkLabel);
		base.Controls.Add(this.noteLabel);
		base.Controls.Add(this.headerLabel);
		base.Controls.Add(this.subjectTextBox);
		base.Controls.Add(this.subjectLabel);
		base.Controls.Add(this.messageTextBox);
		base.Controls.Add(this.messageLabel);
		base.Controls.Add(this.contactTextBox);
		base.Controls.Add(this.contactLabel);
		base.Controls.Add(this.sendButton);
		base.Icon = (Icon)resources.GetObject(StringTable.StringAt16());
		base.Name = StringTable.StringAt287();
		base.ShowIcon = false;
		base.Text = StringTable.StringAt288();
		base.ResumeLayout(false);
		base.PerformLayout();
	}
}
