// Stand-in for Outlook's object model (Microsoft.Office.Interop.Outlook). Outlook is a host program
// that does not run here: these plain classes hold only the members that the add-in and the host
// example call, and keep a mail, its attachments and the session's categories in memory.
using System;
using System.Collections.Generic;
using System.IO;

namespace Microsoft.Office.Interop.Outlook
{
	public enum OlSaveAsType { olMSG = 3 }

	public enum OlAddressEntryUserType { olExchangeUserAddressEntry = 0, olExchangeRemoteUserAddressEntry = 5 }

	public enum OlCategoryColor { }

	public class Application
	{
		private readonly Explorer _oExplorer = new Explorer();
		public NameSpace Session { get; } = new NameSpace();

		public Explorer ActiveExplorer()
		{
			return _oExplorer;
		}
	}

	public class NameSpace
	{
		public Categories Categories { get; } = new Categories();
	}

	public class Categories : List<Category>
	{
		public Category this[string strName]
		{
			get { return Find(o => o.Name == strName); }
		}

		public Category Add(string strName, OlCategoryColor nColor)
		{
			var oCategory = new Category { Name = strName, Color = nColor };
			Add(oCategory);
			return oCategory;
		}
	}

	public class Category
	{
		public string Name { get; set; }
		public OlCategoryColor Color { get; set; }
	}

	public class Inspector
	{
	}

	/// <summary>
	/// The explorer's selection; its first item has the index 1.
	/// </summary>
	public class Selection : List<object>
	{
		public new object this[int nIndex]
		{
			get { return base[nIndex - 1]; }
		}
	}

	public class Explorer
	{
		public Selection Selection { get; } = new Selection();
		public event Action SelectionChange;

		public void ClearSelection()
		{
			Selection.Clear();
			SelectionChange?.Invoke();
		}

		public void AddToSelection(object oItem)
		{
			Selection.Add(oItem);
			SelectionChange?.Invoke();
		}
	}

	public class MailItem
	{
		public string ReceivedByName { get; set; }
		public string SenderEmailType { get; set; }
		public string SenderEmailAddress { get; set; }
		public AddressEntry Sender { get; set; }
		public string To { get; set; }
		public string Categories { get; set; }
		public Recipients Recipients { get; } = new Recipients();
		public Attachments Attachments { get; } = new Attachments();

		// Writes the mail's fields as text; the .MSG format is not rebuilt.
		public void SaveAs(string strPath, OlSaveAsType nType)
		{
			File.WriteAllText(strPath, "From: " + SenderEmailAddress + "\r\nTo: " + To + "\r\nCategories: " + Categories + "\r\n");
		}

		// There is no mail store: saving shows the mail's categories on standard output.
		public void Save()
		{
			Console.WriteLine("Categories: " + Categories);
		}
	}

	/// <summary>
	/// The attachments of a mail; the first has the index 1.
	/// </summary>
	public class Attachments
	{
		private readonly List<Attachment> _lstAttachments = new List<Attachment>();

		public int Count
		{
			get { return _lstAttachments.Count; }
		}

		public Attachment this[int nIndex]
		{
			get { return _lstAttachments[nIndex - 1]; }
		}

		public Attachment Add(string strSource)
		{
			var oAttachment = new Attachment(strSource);
			_lstAttachments.Add(oAttachment);
			return oAttachment;
		}
	}

	public class Attachment
	{
		private readonly string _strSource;

		public Attachment(string strSource)
		{
			_strSource = strSource;
		}

		public string FileName
		{
			get { return Path.GetFileName(_strSource); }
		}

		public void SaveAsFile(string strPath)
		{
			File.Copy(_strSource, strPath, true);
		}
	}

	public class Recipients : List<Recipient>
	{
		public Recipient Add(string strName)
		{
			var oRecipient = new Recipient();
			Add(oRecipient);
			return oRecipient;
		}
	}

	public class Recipient
	{
		public PropertyAccessor PropertyAccessor { get; } = new PropertyAccessor();
	}

	public class AddressEntry
	{
		public OlAddressEntryUserType AddressEntryUserType { get; set; }
		public PropertyAccessor PropertyAccessor { get; } = new PropertyAccessor();

		public ExchangeUser GetExchangeUser()
		{
			return this as ExchangeUser;
		}
	}

	public class ExchangeUser : AddressEntry
	{
		public string PrimarySmtpAddress { get; set; }
	}

	/// <summary>
	/// Properties by schema name; reading one that was never set throws, as in Outlook.
	/// </summary>
	public class PropertyAccessor
	{
		private readonly Dictionary<string, object> _dictProperties = new Dictionary<string, object>();

		public object GetProperty(string strSchemaName)
		{
			return _dictProperties[strSchemaName];
		}

		public void SetProperty(string strSchemaName, object oValue)
		{
			_dictProperties[strSchemaName] = oValue;
		}
	}
}
