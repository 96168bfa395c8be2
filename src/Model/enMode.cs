namespace OutlookAddOn.Model
{
	/// <summary>
	/// Where the mails are stored; the configuration's numeric "mode" selects it.
	/// </summary>
	public enum enMode
	{
		eUNKNOWN = 0,
		eFILE_SYSTEM = 1
	}
}
