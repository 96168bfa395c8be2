namespace OutlookAddOn.Model
{
	/// <summary>
	/// What the control asks of a worker: the settings, the lookup of the folders for an address
	/// and the storing of a mail.
	/// </summary>
	public interface iWorker
	{
		bool ReadConfigFile();
		enMode GetMode();
		void SetEmailAddress(string str);
		void GetResultList();
		bool StoreEmailObject(axMailObject oMail, string sPath);
		string GetOutlookTitle();
		string GetOutlookCategorieName();
		int GetOutlookCategorieColourEnum();
		string GetOutlookMessageText();
	}
}
