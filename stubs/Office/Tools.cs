// Stand-in for the VSTO runtime (Microsoft.Office.Tools), the part of Outlook that loads an add-in
// and does not run here: it hands the add-in its host's objects, raises Startup, and shows a task
// pane as a plain window. Only what ThisAddIn and its designer file use.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Microsoft.Office.Tools
{
	public class Factory
	{
		public Ribbon.RibbonFactory GetRibbonFactory()
		{
			return new Ribbon.RibbonFactory();
		}
	}

	public class CustomTaskPaneCollection : List<CustomTaskPane>
	{
		public CustomTaskPane Add(UserControl oControl, string strTitle)
		{
			var oPane = new CustomTaskPane(oControl, strTitle);
			Add(oPane);
			return oPane;
		}
	}

	public class CustomTaskPane
	{
		private readonly Form _oWindow;

		public CustomTaskPane(UserControl oControl, string strTitle)
		{
			_oWindow = new Form { Text = strTitle, ClientSize = oControl.Size };
			oControl.Dock = DockStyle.Fill;
			_oWindow.Controls.Add(oControl);
		}

		public bool Visible
		{
			get { return _oWindow.Visible; }
			set { _oWindow.Visible = value; }
		}
	}
}

namespace Microsoft.Office.Tools.Outlook
{
	public class Factory : Tools.Factory
	{
	}

	public interface IFormRegion
	{
	}

	public class FormRegionCollectionBase : List<IFormRegion>
	{
		public FormRegionCollectionBase(IList<IFormRegion> list) : base(list)
		{
		}
	}

	public class OutlookAddInBase
	{
		private readonly IServiceProvider _oServiceProvider;
		public event EventHandler Startup;

		public OutlookAddInBase(Factory factory, IServiceProvider serviceProvider)
		{
			_oServiceProvider = serviceProvider;
		}

		protected T GetHostItem<T>()
		{
			return (T)_oServiceProvider.GetService(typeof(T));
		}

		// Called by the host once the add-in is created
		public void OnStartup()
		{
			Startup?.Invoke(this, EventArgs.Empty);
		}

		// The add-in has no form regions
		public IList<IFormRegion> GetFormRegions()
		{
			return new List<IFormRegion>();
		}

		public FormRegionCollectionBase GetFormRegions(object oWindow, Type type)
		{
			return (FormRegionCollectionBase)Activator.CreateInstance(type, GetFormRegions());
		}
	}
}

namespace Microsoft.Office.Tools.Ribbon
{
	public class RibbonFactory
	{
	}

	// The add-in has no ribbons: every window shares the one empty collection
	public class RibbonCollectionBase
	{
		public RibbonCollectionBase(RibbonFactory factory)
		{
		}

		protected T GetRibbonContextCollection<T>(object oWindow) where T : RibbonCollectionBase
		{
			return (T)this;
		}
	}
}
