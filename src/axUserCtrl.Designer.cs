namespace OutlookAddOn
{
	partial class axUserCtrl
	{
		private System.ComponentModel.IContainer components;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(axUserCtrl));
			this.lblInfo = new System.Windows.Forms.Label();
			this.treeView = new System.Windows.Forms.TreeView();
			this.imgList = new System.Windows.Forms.ImageList(this.components);
			this.grBoxEmail = new System.Windows.Forms.GroupBox();
			this.txtEmail = new System.Windows.Forms.TextBox();
			this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
			this.grBoxEmail.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblInfo
			// 
			this.lblInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.lblInfo.Location = new System.Drawing.Point(19, 458);
			this.lblInfo.Name = "lblInfo";
			this.lblInfo.Size = new System.Drawing.Size(276, 20);
			this.lblInfo.TabIndex = 2;
			this.lblInfo.Text = "Wählen Sie eine E-Mail aus ...";
			this.lblInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// treeView
			// 
			this.treeView.AllowDrop = true;
			this.treeView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.treeView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.treeView.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.treeView.HideSelection = false;
			this.treeView.HotTracking = true;
			this.treeView.ImageIndex = 1;
			this.treeView.ImageList = this.imgList;
			this.treeView.Location = new System.Drawing.Point(16, 63);
			this.treeView.Name = "treeView";
			this.treeView.SelectedImageIndex = 0;
			this.treeView.ShowNodeToolTips = true;
			this.treeView.Size = new System.Drawing.Size(279, 379);
			this.treeView.TabIndex = 3;
			this.treeView.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.OnNodeDblClick);
			this.treeView.DragDrop += new System.Windows.Forms.DragEventHandler(this.OnDragDrop);
			this.treeView.DragEnter += new System.Windows.Forms.DragEventHandler(this.OnDragEnter);
			this.treeView.DragOver += new System.Windows.Forms.DragEventHandler(this.OnDragOver);
			// 
			// imgList
			// 
			this.imgList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgList.ImageStream")));
			this.imgList.TransparentColor = System.Drawing.Color.Transparent;
			this.imgList.Images.SetKeyName(0, "Archive.ico");
			this.imgList.Images.SetKeyName(1, "Card.ico");
			// 
			// grBoxEmail
			// 
			this.grBoxEmail.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.grBoxEmail.Controls.Add(this.txtEmail);
			this.grBoxEmail.Location = new System.Drawing.Point(-2, 3);
			this.grBoxEmail.Name = "grBoxEmail";
			this.grBoxEmail.Size = new System.Drawing.Size(297, 54);
			this.grBoxEmail.TabIndex = 10;
			this.grBoxEmail.TabStop = false;
			this.grBoxEmail.Text = "E-Mail - Adresse";
			// 
			// txtEmail
			// 
			this.txtEmail.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.txtEmail.Enabled = false;
			this.txtEmail.Location = new System.Drawing.Point(26, 19);
			this.txtEmail.Name = "txtEmail";
			this.txtEmail.Size = new System.Drawing.Size(255, 20);
			this.txtEmail.TabIndex = 1;
			// 
			// axUserCtrl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.grBoxEmail);
			this.Controls.Add(this.treeView);
			this.Controls.Add(this.lblInfo);
			this.Name = "axUserCtrl";
			this.Size = new System.Drawing.Size(320, 480);
			this.grBoxEmail.ResumeLayout(false);
			this.grBoxEmail.PerformLayout();
			this.ResumeLayout(false);

		}

		private System.Windows.Forms.Label lblInfo;
		private System.Windows.Forms.TreeView treeView;
		private System.Windows.Forms.ImageList imgList;
		private System.Windows.Forms.GroupBox grBoxEmail;
		private System.Windows.Forms.TextBox txtEmail;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
	}
}
