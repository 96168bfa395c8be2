using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Office.Interop.Outlook;
using OutlookAddOn.Model;
using Exception = System.Exception;

namespace OutlookAddOn
{
	public partial class axUserCtrl : UserControl
	{
		public string AddOnTitle;

		/// <summary>
		/// Replaced by the mode-specific worker after the first configuration read.
		/// </summary>
		private readonly iWorker _oWorker;
		private Thread _workerThread;
		private MailItem _oCurMail;
		private readonly ThisAddIn _oAddInCls;

		public delegate void Add(TreeNode oNode);
		public delegate void AddSub(TreeNode oNode, TreeNode oSubNode);
		public delegate void Reset();


		public axUserCtrl(ThisAddIn oAddIn)
		{
			InitializeComponent();
			this.AddOnTitle = String.Empty;

			try
			{
				this._oWorker = new axBaseWorker();
				this._oAddInCls = oAddIn;
				this._oCurMail = null;

				// Create Worker
				if (_oWorker.ReadConfigFile())
				{
					if (_oWorker.GetMode() == enMode.eFILE_SYSTEM)
					{
						this._oWorker = new axFileSystemWorker(this);
					}
				}
				else
				{
					MessageBox.Show(@"Error on reading of configuration!", @"Check Configuration", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}

				// Reading failures throw rather than return false, so they land in the catch below
				// and AddOnTitle stays empty.
				if (!_oWorker.ReadConfigFile())
				{
					MessageBox.Show(@"Error on reading of configuration!", @"Check Configuration", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return;
				}

				// Title for Outlook
				AddOnTitle = _oWorker.GetOutlookTitle();
			}
			catch (Exception)
			{
				MessageBox.Show(@"Error on reading of configuration!", @"Check Configuration", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}

		}

		~axUserCtrl()
		{
			if (_workerThread != null)
			{
				_workerThread.Abort();
				_workerThread = null;
			}
		}

		public void ResetTreeView()
		{
			treeView.Nodes.Clear();
		}

		public void AddNode(TreeNode oNode)
		{
			treeView.Nodes.Add(oNode);
		}

		public void SetEmail(MailItem oMail)
		{
			lblInfo.Text = @"Select an Email please!";
			if (oMail == null)
				return;

			// The search for the mail chosen before must add nothing to the tree of this one
			if (_workerThread != null)
			{
				_workerThread.Abort();
				_workerThread.Join();
			}

			// BeginInvoke keeps the tree update on the control's UI thread even when this is called
			// from elsewhere, and queues it behind the nodes that the stopped search handed over.
			treeView.BeginInvoke(new Reset(ResetTreeView));
			
			_oCurMail = oMail;
			var sAddress = String.Empty;

			// Mails without attachments leave the tree empty and the address box unchanged.
			if (_oCurMail.Attachments.Count < 1)
				return;
            
			// Get the email address of selected email
			if (!String.IsNullOrWhiteSpace(oMail.ReceivedByName))
			{
				sAddress = axMailObject.GetSenderSMTPAddress(oMail);

			}
			else // selected email is sent email from you
			{
				sAddress = axMailObject.GetSMTPAddressForRecipients(oMail);
			}

			txtEmail.Text = sAddress;
			GetResults();
		}

		// Background worker gets result lists from ... depends on mode

		private void GetResults()
		{
			var strEmail = txtEmail.Text;
		
			_oWorker.SetEmailAddress(strEmail);
			// A new thread per selection; the worker calls back worker_RunWorkerCompleted when
			// done.
			_workerThread = new Thread(_oWorker.GetResultList);
			_workerThread.Start();
		}
  
		// Event of Background worker RunWorkerCompleted
		public void worker_RunWorkerCompleted(List<axTreeViewItem> lst)
		{
            // Add Nodes to treeview
			try
			{
                // Runs on the worker thread, so every tree change goes through Invoke.
                foreach (var oFolderInfo in lst)
				{
					// Image index 0 marks the root folder; OnDragOver rejects drops on it.
					var oNode = new TreeNode(oFolderInfo.Name) {ImageIndex = 0, Tag = oFolderInfo.Tag, ToolTipText = oFolderInfo.ToolTip};
					treeView.Invoke(new Add(AddNode), oNode);

					RecAddSubItems(oFolderInfo, ref oNode);
				}
			}
			catch (XmlException)
			{
			}
			catch (Exception)
			{
			}
		}

		// Adds sub nodes recursively
		private void RecAddSubItems(axTreeViewItem oItem, ref TreeNode oNode)
		{
			foreach(var oSubInfo in oItem.GetSubItems())
			{
				var oSubNode = new TreeNode(oSubInfo.Name) {ImageIndex = 1, SelectedImageIndex = 1, Tag = oSubInfo.Tag, ToolTipText = oSubInfo.ToolTip};
				treeView.Invoke(new AddSub(AddSubNode), oNode, oSubNode);
				RecAddSubItems(oSubInfo, ref oSubNode);
			}
		}

		public void AddSubNode(TreeNode oNode, TreeNode oSubNode)
		{
			oNode.Nodes.Add(oSubNode);
			// Expanded after every added node so the whole folder list stays visible.
			treeView.ExpandAll();
		}

		private void OnDragDrop(object sender, DragEventArgs e)
		{
			//Determine exact point
			e.Effect = DragDropEffects.None;
			var point = ((TreeView)sender).PointToClient(new Point(e.X, e.Y));
			var node = ((TreeView)sender).GetNodeAt(point);

			//store current email
			StoreCurEmail(node);
		}

		private void OnDragEnter(object sender, DragEventArgs e)
		{
			// "FileGroupDescriptor" is the format Outlook offers when mail items are dragged.
			if (e.Data.GetDataPresent("FileGroupDescriptor"))
			{
                e.Effect = DragDropEffects.Copy;
            }
		}

		private void OnDragOver(object sender, DragEventArgs e)
		{
			// Determine exact point
			var point = ((TreeView)sender).PointToClient(new Point(e.X, e.Y));
			var node = ((TreeView)sender).GetNodeAt(point);
			
			if (node == null)
				return;

			// Select only folder nodes
			if (e.Data.GetDataPresent("FileGroupDescriptor") && node.ImageIndex != 0)
			{
				e.Effect = DragDropEffects.Copy;
				treeView.SelectedNode = node;
			}
			else
			{
				e.Effect = DragDropEffects.None;
			}
		}

        // Open folder on double click
		private void OnNodeDblClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			var strDir = e.Node.Tag as string;
			// Mono's shell execute does not hand a folder on to xdg-open, so it is called directly there
			if (Directory.Exists(strDir))
				if (Type.GetType("Mono.Runtime") != null)
					Process.Start("xdg-open", "\"" + strDir + "\"");
				else
					Process.Start(strDir);
		}

		private void StoreCurEmail(TreeNode oNode)
		{
			try
			{
				// Re-checked because the selected mail may have no attachments even though the
				// tree still shows folders.
				if (oNode != null && _oCurMail.Attachments.Count > 0)
				{
					if (MessageBox.Show(@"Would you like to store this Email in  '" + oNode.Tag + @"' ?", @"Store Email?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
					{
						// Saving to the temp folder happens here, before the worker moves the file
						// into the node's folder.
						var oMail = new axMailObject(_oCurMail);

						if (_oWorker.StoreEmailObject(oMail, oNode.Tag as string))
						{
							// The category is applied only when storing succeeded.
							_oAddInCls.CallBack_CategorizeCurrEmail(_oWorker.GetOutlookCategorieName(), _oWorker.GetOutlookCategorieColourEnum());
							lblInfo.Text = _oWorker.GetOutlookMessageText();

							MessageBox.Show(_oWorker.GetOutlookMessageText(), @"Email stored", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						}
						else
						{
							lblInfo.Text = @"Error on storing Email!";
							MessageBox.Show(@"Error occured", @"Error on storing Email!", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						}
					}
				}
			}
			catch (Exception)
			{
				lblInfo.Text = @"Error on storing Email!";
				MessageBox.Show(@"Error occured", @"Error on storing Email!", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}

		}
	}
}
