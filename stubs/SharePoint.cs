// Stand-in for SharePoint's server API. The site's lists are read, at each request, from the XML
// file that the hosting site's appSettings key "SPListsFile" names, relative to that site:
// <Lists><List Title="" ID="" Hidden="" TemplateFeatureId=""><Item Field="value" /></List></Lists>
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.Configuration;
using System.Web.Hosting;
using System.Xml.Linq;

namespace Microsoft.SharePoint
{
	public class SPContext
	{
		public static SPContext Current
		{
			get { return new SPContext(); }
		}

		public SPWeb Web
		{
			get { return new SPWeb(HostingEnvironment.MapPath("~/" + WebConfigurationManager.AppSettings["SPListsFile"])); }
		}
	}

	public class SPWeb
	{
		public SPListCollection Lists { get; private set; }

		public SPWeb(string file)
		{
			Lists = new SPListCollection(XDocument.Load(file).Root.Elements("List").Select(e => new SPList(e)).ToList());
		}
	}

	public class SPListCollection : IEnumerable
	{
		List<SPList> _lists;

		public SPListCollection(List<SPList> lists)
		{
			_lists = lists;
		}

		public SPList this[Guid id]
		{
			get { return Find(l => l.ID == id, id.ToString()); }
		}

		public SPList this[string title]
		{
			get { return Find(l => l.Title == title, title); }
		}

		SPList Find(Func<SPList, bool> match, string key)
		{
			SPList list = _lists.FirstOrDefault(match);
			if (list == null)
				throw new ArgumentException(string.Format("List '{0}' does not exist at this site.", key));
			return list;
		}

		public IEnumerator GetEnumerator()
		{
			return _lists.GetEnumerator();
		}
	}

	public class SPList
	{
		XElement _list;

		public SPList(XElement list)
		{
			_list = list;
		}

		public Guid ID { get { return (Guid)_list.Attribute("ID"); } }
		public string Title { get { return (string)_list.Attribute("Title"); } }
		public bool Hidden { get { return (bool?)_list.Attribute("Hidden") ?? false; } }
		public Guid TemplateFeatureId { get { return (Guid?)_list.Attribute("TemplateFeatureId") ?? Guid.Empty; } }
		public SPListItemCollection Items { get { return new SPListItemCollection(_list.Elements("Item")); } }
	}

	public class SPListItemCollection
	{
		IEnumerable<XElement> _items;

		public SPListItemCollection(IEnumerable<XElement> items)
		{
			_items = items;
		}

		/// <summary>One column per field, in the order the fields first appear; one row per item, in file order.</summary>
		public DataTable GetDataTable()
		{
			DataTable table = new DataTable();
			foreach (XAttribute field in _items.SelectMany(i => i.Attributes()))
			{
				if (!table.Columns.Contains(field.Name.LocalName))
					table.Columns.Add(field.Name.LocalName);
			}
			foreach (XElement item in _items)
			{
				DataRow row = table.NewRow();
				foreach (XAttribute field in item.Attributes())
					row[field.Name.LocalName] = field.Value;
				table.Rows.Add(row);
			}
			return table;
		}
	}
}
