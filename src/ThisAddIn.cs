/*
 * Shows the add-in's control in a task pane titled by the control, passes each change of Outlook's
 * selection on to the control, and tags the selected mail with a category when the control calls
 * back. The constructor only hooks Startup. The control and the explorer are made in
 * ThisAddIn_Startup, so OnSelectionChange and CallBack_CategorizeCurrEmail rely on Startup having
 * run first.
 */
using System;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Tools;

namespace OutlookAddOn
{
	/// <summary>
	/// The add-in that Outlook's VSTO runtime creates: shows the control in a task pane and hands it
	/// the selected mail.
	/// </summary>
	public partial class ThisAddIn : Microsoft.Office.Tools.Outlook.OutlookAddInBase
	{
		internal Application Application;
		internal CustomTaskPaneCollection CustomTaskPanes;
		private axUserCtrl _oUserCtrl;
		private Explorer _oExplorer;

		public ThisAddIn(Microsoft.Office.Tools.Outlook.Factory factory, IServiceProvider serviceProvider) : base(factory, serviceProvider)
		{
			Globals.Factory = factory;
			Globals.ThisAddIn = this;
			this.Application = GetHostItem<Application>();
			this.CustomTaskPanes = new CustomTaskPaneCollection();
			this.Startup += ThisAddIn_Startup;
		}

		private void ThisAddIn_Startup(object sender, EventArgs e)
		{
			_oUserCtrl = new axUserCtrl(this);
			CustomTaskPanes.Add(_oUserCtrl, _oUserCtrl.AddOnTitle).Visible = true;

			_oExplorer = Application.ActiveExplorer();
			_oExplorer.SelectionChange += OnSelectionChange;
		}

		private MailItem GetSelectedMail()
		{
			// Outlook's Selection counts from 1, so [1] is the first item; an empty selection, or
			// a first item that is not a MailItem, gives null.
			return _oExplorer.Selection.Count > 0 ? _oExplorer.Selection[1] as MailItem : null;
		}

		private void OnSelectionChange()
		{
			_oUserCtrl.SetEmail(GetSelectedMail());
		}

		// Called by the control once the selected mail is stored
		public void CallBack_CategorizeCurrEmail(string strName, int nColour)
		{
			var oCategories = Application.Session.Categories;
			// The category is added to the session only when missing, with the number cast to
			// OlCategoryColor; an existing one keeps its colour.
			if (oCategories[strName] == null)
				oCategories.Add(strName, (OlCategoryColor)nColour);

			var oMail = GetSelectedMail();
			if (oMail == null)
				return;

			// Appends to the comma-separated list, so "Rot" becomes "Rot, Archiviert", while an
			// empty list becomes just "Archiviert".
			oMail.Categories = string.IsNullOrEmpty(oMail.Categories) ? strName : oMail.Categories + ", " + strName;
			oMail.Save();
		}
	}
}
