/*
 * File-system mode maps an e-mail address from the config to a folder. The result list shows that
 * folder with its direct subfolders, and storing moves the saved mail file into the chosen folder.
 * SetEmailAddress must run before GetResultList, which runs on the control's worker thread and
 * hands its list back through worker_RunWorkerCompleted.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace OutlookAddOn.Model
{
	class axFileSystemWorker : axBaseWorker
	{
		private readonly Dictionary<string, string> _oFolderDict;
		private string _sCurEmailAddress;
		private readonly axUserCtrl _oParent;

		public axFileSystemWorker(axUserCtrl oCtrl)
		{
			_oParent = oCtrl;
			_oFolderDict = new Dictionary<string,string>();
			_sCurEmailAddress = string.Empty;
		}

		public override bool ReadConfigFile()
		{
			if (!base.ReadConfigFile())
				return false;

			var lstVal = AxConfigReader.Instance.GetFieldList("file_system", "folder");
			_oFolderDict.Clear();
			foreach (var str in lstVal)
			{
				// Each entry reads as key|path, e.g. "A|D:\Mail" maps A to D:\Mail. Entries with
				// any other number of parts are skipped, and a repeated key makes Dictionary.Add
				// throw.
				var splitStr = str.Split('|');
				if (splitStr.Length == 2)
					_oFolderDict.Add(splitStr[0], splitStr[1]);
			}
			return true;
		}

		public override void SetEmailAddress(string str)
		{
			_sCurEmailAddress = str;
		}

		public override void GetResultList()
		{
			var lstVal = new List<axTreeViewItem>();
			string strVal = string.Empty;
            // The lookup is exact and case-sensitive, so the key must equal the address text
            // passed in.
            if (_oFolderDict.ContainsKey(_sCurEmailAddress))
                strVal = _oFolderDict[_sCurEmailAddress];


			if (!string.IsNullOrEmpty(strVal) && Directory.Exists(strVal))
			{
				var oFolderInfo = new axTreeViewItem(strVal, strVal, strVal);
				lstVal.Add(oFolderInfo);

				foreach (var str in Directory.GetDirectories(strVal))
				{
					var strName = Path.GetFileName(str);
					oFolderInfo.AddSubItem(new axTreeViewItem(strName, str, str));
				}
			}

			_oParent.worker_RunWorkerCompleted(lstVal);
		}

		public override bool StoreEmailObject(axMailObject oMail, string sPath)
		{
			var strAttachName = oMail.AttachmentPath;
			var strFileName = Path.GetFileName(strAttachName);

			try
			{
				// A missing source file is not an error: nothing moves and true is returned.
				if (File.Exists(strAttachName))
				{
					File.Move(strAttachName, Path.Combine(sPath, strFileName));
				}
			}
			catch (Exception)
			{
				return false;
			}

			return true;
		}
	}
}
