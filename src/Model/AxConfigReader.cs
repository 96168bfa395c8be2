/*
 * Loads the add-on's XML settings file from the folder holding the executing assembly and answers
 * lookups of element text by section and key. Callers share one document through Instance. If
 * loading fails, the document stays empty and every lookup returns an empty result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;

namespace OutlookAddOn.Model
{
	public class AxConfigReader
	{
		private readonly XmlDocument _doc;
		private static volatile AxConfigReader _instance;

		AxConfigReader()
		{
			this._doc = new XmlDocument();
			try // Loading document from XML
			{
				// CodeBase is a URI, so it is converted to a local path before its directory is
				// taken.
				var strConfigFilePath = Path.Combine(Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath), "OutlookAddOn.xml");
				var oSettings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit };
				using (var oReader = XmlReader.Create(strConfigFilePath, oSettings))
				{
					_doc.Load(oReader);
				}
			}
			catch (Exception)
			{
			}
		}

		public static AxConfigReader Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new AxConfigReader();
				}
				return _instance;
			}
		}

		public List<string> GetFieldList(string strField, string strKey)
		{
			var lstValues = new List<string>();
			try
			{
				// The XPath finds the key under a section element at any depth. A name that is not
				// valid XPath throws, and the catch turns that into an empty list.
				var nodeList = _doc.SelectNodes("//" + strField + "/" + strKey);
				if (nodeList == null)
					return lstValues;

				foreach (XmlNode node in nodeList)
				{
					lstValues.Add(node.InnerText);
				}
			}
			catch (Exception)
			{
			}

			return lstValues;
		}

		public string GetField(string strSection, string strKey)
		{
			try
			{
				var node = _doc.SelectSingleNode("//" + strSection + "/" + strKey);
				if (node != null)
				{
					return node.InnerText;
				}
			}
			catch (Exception)
			{
			}

			return "";
		}
	}
}
