// Host example: plays Outlook's part for the add-in, which does not run here. It makes the mails
// named on the command line, creates ThisAddIn as the VSTO runtime does and shows the explorer
// window, a list of the mails to select and drag onto the task pane.
//   from:ADDRESS=FILE  a received mail from ADDRESS; to:ADDRESS=FILE  a sent mail to ADDRESS
//   FILE is attached; with nothing after '=' the mail has no attachment.
using System;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;
using OutlookAddOn;

namespace OutlookHost
{
	static class Program
	{
		const string PR_SMTP_ADDRESS = "http://schemas.microsoft.com/mapi/proptag/0x39FE001E";

		[STAThread]
		static void Main(string[] args)
		{
			var oApplication = new Microsoft.Office.Interop.Outlook.Application();
			var oServices = new ServiceContainer();
			oServices.AddService(typeof(Microsoft.Office.Interop.Outlook.Application), oApplication);

			var oAddIn = new ThisAddIn(new Microsoft.Office.Tools.Outlook.Factory(), oServices);
			oAddIn.OnStartup();

			var oPane = System.Windows.Forms.Application.OpenForms[0];
			var oWindow = new Form { Text = "Outlook", StartPosition = FormStartPosition.Manual, Location = new Point(oPane.Right, oPane.Top), Size = new Size(400, oPane.Height) };
			var lstMails = new ListBox { Dock = DockStyle.Fill };
			oWindow.Controls.Add(lstMails);

			foreach (var strArg in args)
			{
				var nColon = strArg.IndexOf(':');
				var nEquals = strArg.IndexOf('=');
				var strAddress = strArg.Substring(nColon + 1, nEquals - nColon - 1);
				var strFile = strArg.Substring(nEquals + 1);
				var oMail = new MailItem();
				if (strArg.StartsWith("from:"))
				{
					oMail.ReceivedByName = Environment.UserName;
					oMail.SenderEmailType = "SMTP";
					oMail.SenderEmailAddress = strAddress;
				}
				else
				{
					oMail.To = strAddress;
					oMail.Recipients.Add(strAddress).PropertyAccessor.SetProperty(PR_SMTP_ADDRESS, strAddress);
				}
				if (strFile.Length > 0)
					oMail.Attachments.Add(strFile);
				lstMails.Items.Add(new MailEntry { Text = strArg, Mail = oMail });
			}

			var oExplorer = oApplication.ActiveExplorer();
			lstMails.SelectedIndexChanged += (sender, e) =>
			{
				oExplorer.ClearSelection();
				if (lstMails.SelectedItem != null)
					oExplorer.AddToSelection(((MailEntry)lstMails.SelectedItem).Mail);
			};
			// Outlook offers a dragged mail as "FileGroupDescriptor"
			lstMails.MouseMove += (sender, e) =>
			{
				if (e.Button == MouseButtons.Left && lstMails.SelectedItem != null)
					lstMails.DoDragDrop(new DataObject("FileGroupDescriptor", lstMails.SelectedItem.ToString()), DragDropEffects.Copy);
			};

			System.Windows.Forms.Application.Run(oWindow);
		}

		class MailEntry
		{
			public string Text;
			public MailItem Mail;

			public override string ToString()
			{
				return Text;
			}
		}
	}
}
