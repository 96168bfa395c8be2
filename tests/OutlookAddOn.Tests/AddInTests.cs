/*
 * Runs the add-in in this process with mails built in code. Start runs once through the Lazy
 * bStarted: it writes the configuration and a folder tree, starts an STA thread that runs queued
 * actions, and creates ThisAddIn there. Tests send their UI steps through OnUi, which blocks until
 * the step ends and rethrows its failure, and Pump processes messages until the control's
 * background results arrive. All tests share one pane, tree and explorer, so each selects its own
 * mail before checking the tree.
 */
using System;
using System.Collections.Concurrent;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;
using OutlookAddOn.Model;
using Xunit;

namespace OutlookAddOn.Tests
{
	/// <summary>
	/// The add-in as the host joins it. There is one ThisAddIn a process, and its pane belongs to
	/// the thread that made it, so every step that touches the pane runs on that thread.
	/// </summary>
	public class AddInTests
	{
		/// <summary>
		/// Schema name of the recipient property that the tests set to give a recipient its SMTP
		/// address.
		/// </summary>
		const string PR_SMTP_ADDRESS = "http://schemas.microsoft.com/mapi/proptag/0x39FE001E";
		/// <summary>
		/// Every test file and folder lives under this root, which Start deletes whole so each run
		/// begins empty.
		/// </summary>
		static readonly string strRoot = Path.Combine(Path.GetTempPath(), "OutlookAddOn.Tests");
		static readonly string strFolder = Path.Combine(strRoot, "a");
		static readonly BlockingCollection<Action> oQueue = new BlockingCollection<Action>();
		static readonly Microsoft.Office.Interop.Outlook.Application oApp = new Microsoft.Office.Interop.Outlook.Application();
		/// <summary>
		/// Lazy runs Start once per process, on the first test instance; with the default
		/// thread-safe mode other instances wait for it.
		/// </summary>
		static readonly Lazy<bool> bStarted = new Lazy<bool>(Start);
		static Form oPane;
		static TreeView oTree;

		public AddInTests()
		{
			Assert.True(bStarted.Value);
		}

		static bool Start()
		{
			if (Directory.Exists(strRoot))
				Directory.Delete(strRoot, true);
			Directory.CreateDirectory(Path.Combine(strFolder, "Rechnungen"));
			Directory.CreateDirectory(Path.Combine(strFolder, "Vertraege"));
			Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData));
			// The configuration goes beside the add-in's assembly. Mode 1 is eFILE_SYSTEM; folder
			// entries are "address|path": a maps to strFolder, m to a folder never created, and x
			// has a third part.
			File.WriteAllText(Path.Combine(Path.GetDirectoryName(new Uri(typeof(axUserCtrl).Assembly.CodeBase).LocalPath), "OutlookAddOn.xml"),
				"<OutlookAddOn><config><mode>1</mode><outlook-title>Archiv</outlook-title><outlook-category>Archiviert</outlook-category>"
				+ "<outlook-msg-success>Gespeichert</outlook-msg-success><outlook-category-colour>5</outlook-category-colour></config>"
				+ "<file_system><folder>a@example.com|" + strFolder + "</folder><folder>m@example.com|" + Path.Combine(strRoot, "missing")
				+ "</folder><folder>x@example.com|" + strFolder + "|x</folder></file_system></OutlookAddOn>");

			// Background, so the process can end while this loop still waits on the empty queue.
			var oUiThread = new Thread(() => { foreach (var a in oQueue.GetConsumingEnumerable()) a(); }) { IsBackground = true };
			// WinForms controls and drag and drop need a single-threaded apartment.
			oUiThread.SetApartmentState(ApartmentState.STA);
			oUiThread.Start();
			OnUi(() =>
			{
				var oServices = new ServiceContainer();
				oServices.AddService(typeof(Microsoft.Office.Interop.Outlook.Application), oApp);
				// OnStartup raises Startup, which builds the control and shows its pane; the first
				// open form is taken as that pane.
				new ThisAddIn(new Microsoft.Office.Tools.Outlook.Factory(), oServices).OnStartup();
				oPane = System.Windows.Forms.Application.OpenForms[0];
				// Single throws unless the control holds exactly one TreeView.
				oTree = oPane.Controls[0].Controls.OfType<TreeView>().Single();
			});
			return true;
		}

		static void OnUi(Action a)
		{
			Exception oError = null;
			var oDone = new ManualResetEventSlim();
			// The catch keeps the UI loop alive after a failed assert and makes sure oDone is set;
			// otherwise the test thread would wait forever.
			oQueue.Add(() => { try { a(); } catch (Exception e) { oError = e; } oDone.Set(); });
			oDone.Wait();
			if (oError != null)
				throw new TargetInvocationException(oError);
		}

		// Handles the UI thread's messages, such as the worker's Invokes, until bDone holds or time is up
		static bool Pump(Func<bool> bDone, int nMilliseconds = 10000)
		{
			var oWatch = Stopwatch.StartNew();
			// A timeout returns false, since the result is bDone's last value.
			while (!bDone() && oWatch.ElapsedMilliseconds < nMilliseconds)
			{
				System.Windows.Forms.Application.DoEvents();
				Thread.Sleep(10);
			}
			return bDone();
		}

		static void Select(MailItem oMail)
		{
			// Clearing first raises SelectionChange with no mail, then again with the new one, as
			// a fresh click in Outlook does.
			oApp.ActiveExplorer().ClearSelection();
			oApp.ActiveExplorer().AddToSelection(oMail);
			System.Windows.Forms.Application.DoEvents();
		}

		static bool ShowsFolderWithTwoSubfolders()
		{
			// One root node, the mapped folder, with exactly its two subfolders.
			return oTree.Nodes.Count == 1 && oTree.Nodes[0].Nodes.Count == 2;
		}

		static MailItem Received(string strAddress, string strAttachment)
		{
			var oMail = new MailItem { ReceivedByName = "Ich", SenderEmailType = "SMTP", SenderEmailAddress = strAddress };
			if (strAttachment != null)
				oMail.Attachments.Add(strAttachment);
			return oMail;
		}

		static string NewFile(string strName)
		{
			var strPath = Path.Combine(strRoot, strName);
			// The content is the name; each test uses its own name so stored copies do not
			// collide.
			File.WriteAllText(strPath, strName);
			return strPath;
		}

		// Drops the selected mail on the node as Outlook's drag does, answering Yes to the question
		static string Drop(TreeNode oNode)
		{
			// The timer ticks on this thread inside the modal dialog's message loop; setting
			// DialogResult closes the dialog with Yes.
			var oTimer = new System.Windows.Forms.Timer { Interval = 50 };
			oTimer.Tick += (s, e) => System.Windows.Forms.Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList().ForEach(f => f.DialogResult = DialogResult.Yes);
			oTimer.Start();
			var oPoint = oTree.PointToScreen(new Point(oNode.Bounds.X + 2, oNode.Bounds.Y + 2));
			// Aims 2 pixels inside the node's bounds, in screen coordinates as a real drop carries
			// them.
			var oArgs = new DragEventArgs(new DataObject("FileGroupDescriptor", ""), 0, oPoint.X, oPoint.Y, DragDropEffects.Copy, DragDropEffects.Copy);
			// OnDragDrop is protected, so reflection raises the drop without a real drag.
			typeof(Control).GetMethod("OnDragDrop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(oTree, new object[] { oArgs });
			oTimer.Stop();
			// The control's label shows the outcome of the store.
			return oPane.Controls[0].Controls.OfType<Label>().Single().Text;
		}

		[Fact]
		public void StartupShowsThePaneTitledFromTheConfiguration()
		{
			OnUi(() =>
			{
				Assert.True(oPane.Visible);
				Assert.Equal("Archiv", oPane.Text);
			});
		}

		[Fact]
		public void ReceivedMailShowsItsSendersFolderWithSubfolders()
		{
			OnUi(() =>
			{
				Select(Received("a@example.com", NewFile("r.txt")));
				Assert.True(Pump(ShowsFolderWithTwoSubfolders));
				// The root node's Tag holds the folder's path.
				Assert.Equal(strFolder, oTree.Nodes[0].Tag);
				Assert.Equal(new[] { "Rechnungen", "Vertraege" }, oTree.Nodes[0].Nodes.Cast<TreeNode>().Select(o => o.Text).OrderBy(s => s));
			});
		}

		[Fact]
		public void SentMailGoesByItsRecipientsAddress()
		{
			// To holds only a name, so the folder can be found only through the recipient's SMTP
			// property.
			var oMail = new MailItem { To = "Anna" };
			oMail.Recipients.Add("Anna").PropertyAccessor.SetProperty(PR_SMTP_ADDRESS, "a@example.com");
			oMail.Attachments.Add(NewFile("s.txt"));
			OnUi(() =>
			{
				Select(oMail);
				Assert.True(Pump(ShowsFolderWithTwoSubfolders));
			});
		}

		[Fact]
		public void DroppingTheMailStoresItsAttachmentAndTagsIt_OnceOnly()
		{
			var oMail = Received("a@example.com", NewFile("d.txt"));
			OnUi(() =>
			{
				Select(oMail);
				Assert.True(Pump(ShowsFolderWithTwoSubfolders));
				var oNode = oTree.Nodes[0].Nodes[0];
				Assert.Equal("Gespeichert", Drop(oNode));
				Assert.True(File.Exists(Path.Combine((string)oNode.Tag, "d.txt")));
				Assert.Equal("Archiviert", oMail.Categories);
				// Colour 5 comes from outlook-category-colour through the callback.
				Assert.Equal((OlCategoryColor)5, oApp.Session.Categories["Archiviert"].Color);

				// The file is there already
				Assert.Equal("Error on storing Email!", Drop(oNode));
				// A failed store must not append the category a second time.
				Assert.Equal("Archiviert", oMail.Categories);
			});
		}

		[Fact]
		public void DoubleClickingAFolderOpensIt()
		{
			// Puts a script named xdg-open first on PATH that writes its argument to strOpened, so
			// the opening can be seen; chmod makes this Unix-only.
			var strBin = Directory.CreateDirectory(Path.Combine(strRoot, "bin")).FullName;
			var strOpened = Path.Combine(strRoot, "opened");
			File.WriteAllText(Path.Combine(strBin, "xdg-open"), "#!/bin/sh\necho \"$1\" > '" + strOpened + "'\n");
			Process.Start("chmod", "+x " + Path.Combine(strBin, "xdg-open")).WaitForExit();
			Environment.SetEnvironmentVariable("PATH", strBin + ":" + Environment.GetEnvironmentVariable("PATH"));
			OnUi(() =>
			{
				Select(Received("a@example.com", NewFile("o.txt")));
				Assert.True(Pump(ShowsFolderWithTwoSubfolders));
				var oArgs = new TreeNodeMouseClickEventArgs(oTree.Nodes[0], MouseButtons.Left, 2, 0, 0);
				typeof(TreeView).GetMethod("OnNodeMouseDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(oTree, new object[] { oArgs });
				// echo ends with a newline, hence the added "\n".
				Assert.True(Pump(() => File.Exists(strOpened) && File.ReadAllText(strOpened) == strFolder + "\n"));
			});
		}

		[Fact]
		public void UnmappedAddressesMissingFoldersBadEntriesAndMailsWithoutAttachmentShowNoFolder()
		{
			OnUi(() =>
			{
				// The search for a mail chosen just before must add nothing once the next is chosen
				oApp.ActiveExplorer().ClearSelection();
				oApp.ActiveExplorer().AddToSelection(Received("a@example.com", NewFile("u.txt")));
				Thread.Sleep(300);
				// In turn: an unmapped address, a folder that is missing, an entry with a third
				// part, and a mail without attachment.
				foreach (var oMail in new[] { Received("b@example.com", NewFile("b.txt")), Received("m@example.com", NewFile("m.txt")),
					Received("x@example.com", NewFile("x.txt")), Received("a@example.com", null) })
				{
					Select(oMail);
					// No stop condition: 500 ms for any late result to arrive before the tree is
					// checked.
					Pump(() => false, 500);
					Assert.Empty(oTree.Nodes);
				}
			});
		}

		[Fact]
		public void ExchangeSenderIsResolvedThroughItsExchangeUser()
		{
			var oMail = new MailItem { SenderEmailType = "EX", SenderEmailAddress = "/o=ExchangeLabs/cn=a",
				Sender = new ExchangeUser { AddressEntryUserType = OlAddressEntryUserType.olExchangeUserAddressEntry, PrimarySmtpAddress = "a@example.com" } };
			// With type "EX" the address comes from the sender's ExchangeUser and not from
			// SenderEmailAddress.
			Assert.Equal("a@example.com", axMailObject.GetSenderSMTPAddress(oMail));
		}

		[Fact]
		public void RecipientsAreJoinedWithSemicolonsElseToIsTaken()
		{
			var oMail = new MailItem { To = "Anna; Bert" };
			// With no recipients, To is returned as it stands.
			Assert.Equal("Anna; Bert", axMailObject.GetSMTPAddressForRecipients(oMail));
			oMail.Recipients.Add("Anna").PropertyAccessor.SetProperty(PR_SMTP_ADDRESS, "a@example.com");
			oMail.Recipients.Add("Bert").PropertyAccessor.SetProperty(PR_SMTP_ADDRESS, "b@example.com");
			// Recipient addresses are joined by ';' with no space.
			Assert.Equal("a@example.com;b@example.com", axMailObject.GetSMTPAddressForRecipients(oMail));
		}

		[Fact]
		public void AnAttachmentNamedOnlyDotsOrNoAttachmentSavesTheWholeMessage()
		{
			foreach (var strAttachment in new[] { "..", null })
			{
				// The constructor saves at once; an attachment named ".." and no attachment both
				// give OutlookAddOn.MSG.
				var oSaved = new axMailObject(Received("a@example.com", strAttachment));
				Assert.Equal("OutlookAddOn.MSG", Path.GetFileName(oSaved.AttachmentPath));
				Assert.True(File.Exists(oSaved.AttachmentPath));
				// Deleting it lets the next round's File.Exists check only its own save.
				File.Delete(oSaved.AttachmentPath);
			}
		}
	}
}
