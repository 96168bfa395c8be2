/*
 * Base worker that holds the Outlook-facing settings read from the config section. Its hooks do
 * nothing or return false until a mode-specific subclass overrides them. The control first builds
 * this class only to learn the mode, then may replace it with a subclass and read the config
 * again.
 */
using System;

namespace OutlookAddOn.Model
{
	public class axBaseWorker : iWorker
	{
		protected string _sCategorieName;
		protected string _sMessageText;
		protected string _sOutlookTitle;
		protected int _nCategorieColour;
		protected enMode _nMode;
		public string _strLogPath;

		public axBaseWorker()
		{
			_sCategorieName = string.Empty;
			_sMessageText = string.Empty;
			_sOutlookTitle = string.Empty;
			_nCategorieColour = 0;
			_strLogPath = string.Empty;
			_nMode = enMode.eUNKNOWN;
		}

		~axBaseWorker()
		{
		}

		public virtual bool Connect()
		{
			return false;
		}

		public enMode GetMode()
		{
			return _nMode;
		}

		public virtual bool StoreEmailObject(axMailObject oMail, string sPath = null)
		{
			return false;
		}

		public string GetOutlookCategorieName()
		{
			return _sCategorieName;
		}

		public int GetOutlookCategorieColourEnum()
		{
			return _nCategorieColour;
		}

		public string GetOutlookMessageText()
		{
			return _sMessageText;
		}

		public string GetOutlookTitle()
		{
			return _sOutlookTitle;
		}

		public virtual bool ReadConfigFile()
		{
			// GetField returns an empty string for a missing key, and Convert.ToInt32 throws a
			// FormatException on it. So a missing mode or colour ends in an exception, not a false
			// result.
			_nMode = (enMode)Convert.ToInt32(AxConfigReader.Instance.GetField("config", "mode"));
			_sOutlookTitle = AxConfigReader.Instance.GetField("config", "outlook-title");
			_sCategorieName = AxConfigReader.Instance.GetField("config", "outlook-category");
			_sMessageText = AxConfigReader.Instance.GetField("config", "outlook-msg-success");
			_nCategorieColour = Convert.ToInt32(AxConfigReader.Instance.GetField("config", "outlook-category-colour"));

			return true;
		}

		public virtual void GetResultList()
		{
		}

		public virtual void SetEmailAddress(string str)
		{
		}
	}
}
