// Stand-in for the CMS host, which is not rebuilt: a plain in-memory content tree with only what src/,
// the example and the tests call. The URL and rendering rules are the plain ones that README.md states.
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using Sitecore.Data;
using Sitecore.Data.Fields;
using Sitecore.Data.Items;
using Sitecore.Resources.Media;

namespace Sitecore.Exceptions
{
	public class InvalidTypeException : Exception
	{
		public InvalidTypeException(string message) : base(message)
		{
		}
	}

	public class ConfigurationException : Exception
	{
		public ConfigurationException(string message) : base(message)
		{
		}
	}
}

namespace Sitecore.Data
{
	/// <summary>
	/// An item id, equal to another with the same Guid.
	/// </summary>
	public record ID(Guid Guid);

	/// <summary>
	/// Holds the items, from the root item /sitecore down.
	/// </summary>
	public class Database
	{
		private readonly Dictionary<ID, Item> _items = new Dictionary<ID, Item>();

		public Database()
		{
			Root = new Item(this, null, "sitecore", Guid.Empty, null);
		}

		public Item Root { get; private set; }

		/// <summary>
		/// Null when there is no such item.
		/// </summary>
		public Item GetItem(ID id)
		{
			_items.TryGetValue(id, out var item);
			return item;
		}

		internal void Register(Item item)
		{
			_items[item.ID] = item;
		}
	}
}

namespace Sitecore.Data.Items
{
	public class Item
	{
		private readonly List<Item> _children = new List<Item>();

		internal Item(Database database, Item parent, string name, Guid templateId, IDictionary<string, string> fields)
		{
			ID = new ID(Guid.NewGuid());
			TemplateID = new ID(templateId);
			Database = database;
			Parent = parent;
			Name = name;
			Paths = new ItemPath(this);
			Fields = new FieldCollection(this, fields);
			database.Register(this);
		}

		public ID ID { get; private set; }

		public ID TemplateID { get; private set; }

		public Database Database { get; private set; }

		public Item Parent { get; private set; }

		public string Name { get; private set; }

		public ItemPath Paths { get; private set; }

		public FieldCollection Fields { get; private set; }

		/// <summary>
		/// In the order they were added.
		/// </summary>
		public IEnumerable<Item> Children
		{
			get { return _children; }
		}

		/// <summary>
		/// Creates a child with raw field values.
		/// </summary>
		public Item Add(string name, Guid templateId, IDictionary<string, string> fields = null)
		{
			var child = new Item(Database, this, name, templateId, fields);
			_children.Add(child);
			return child;
		}
	}

	public class ItemPath
	{
		private readonly Item _item;

		public ItemPath(Item item)
		{
			_item = item;
		}

		public string FullPath
		{
			get { return (_item.Parent == null ? string.Empty : _item.Parent.Paths.FullPath) + "/" + _item.Name; }
		}

		/// <summary>
		/// The path below /sitecore/content, or the full path outside it.
		/// </summary>
		public string ContentPath
		{
			get { return Below("/sitecore/content"); }
		}

		/// <summary>
		/// The path below /sitecore/media library, or the full path outside it.
		/// </summary>
		public string MediaPath
		{
			get { return Below("/sitecore/media library"); }
		}

		private string Below(string root)
		{
			return FullPath.StartsWith(root + "/") ? FullPath.Substring(root.Length) : FullPath;
		}
	}

	public class MediaItem
	{
		public MediaItem(Item item)
		{
			InnerItem = item;
		}

		public Item InnerItem { get; private set; }

		public static explicit operator MediaItem(Item item)
		{
			return item == null ? null : new MediaItem(item);
		}
	}
}

namespace Sitecore.Data.Fields
{
	public class Field
	{
		public Field(Item item, string value)
		{
			Item = item;
			Value = value;
		}

		public Item Item { get; private set; }

		/// <summary>
		/// The raw stored value.
		/// </summary>
		public string Value { get; private set; }
	}

	public class FieldCollection
	{
		private readonly Dictionary<string, Field> _fields = new Dictionary<string, Field>();

		public FieldCollection(Item item, IDictionary<string, string> values)
		{
			foreach (var value in values ?? new Dictionary<string, string>())
			{
				_fields[value.Key] = new Field(item, value.Value);
			}
		}

		/// <summary>
		/// Null when the item has no such field.
		/// </summary>
		public Field this[string name]
		{
			get
			{
				_fields.TryGetValue(name, out var field);
				return field;
			}
		}
	}

	public abstract class CustomField
	{
		protected CustomField(Field innerField)
		{
			InnerField = innerField;
		}

		public Field InnerField { get; private set; }

		/// <summary>
		/// The item whose ID is given, or null when the id is empty or broken.
		/// </summary>
		protected Item GetItem(string id)
		{
			return Guid.TryParse(id, out var guid) ? InnerField.Item.Database.GetItem(new ID(guid)) : null;
		}
	}

	public class LookupField : CustomField
	{
		public LookupField(Field innerField) : base(innerField)
		{
		}

		public Item TargetItem
		{
			get { return GetItem(InnerField.Value); }
		}

		public static implicit operator LookupField(Field field)
		{
			return field == null ? null : new LookupField(field);
		}
	}

	/// <summary>
	/// A field whose raw value is one XML element, such as &lt;image mediaid="{...}" alt="Logo" /&gt;.
	/// </summary>
	public abstract class XmlField : CustomField
	{
		private readonly XElement _xml;

		protected XmlField(Field innerField) : base(innerField)
		{
			_xml = string.IsNullOrEmpty(innerField.Value) ? null : XElement.Parse(innerField.Value);
		}

		/// <summary>
		/// "" when the attribute is absent.
		/// </summary>
		protected string GetAttribute(string name)
		{
			return (string)_xml?.Attribute(name) ?? string.Empty;
		}
	}

	public class ImageField : XmlField
	{
		public ImageField(Field innerField) : base(innerField)
		{
		}

		public Item MediaItem
		{
			get { return GetItem(GetAttribute("mediaid")); }
		}

		public string Alt
		{
			get { return GetAttribute("alt"); }
		}

		public static implicit operator ImageField(Field field)
		{
			return field == null ? null : new ImageField(field);
		}
	}

	public class LinkField : XmlField
	{
		public LinkField(Field innerField) : base(innerField)
		{
		}

		public string LinkType
		{
			get { return GetAttribute("linktype"); }
		}

		public string Text
		{
			get { return GetAttribute("text"); }
		}

		public string Target
		{
			get { return GetAttribute("target"); }
		}

		public string Url
		{
			get { return GetAttribute("url"); }
		}

		public string Anchor
		{
			get { return GetAttribute("anchor"); }
		}

		public Item TargetItem
		{
			get { return GetItem(GetAttribute("id")); }
		}

		public static implicit operator LinkField(Field field)
		{
			return field == null ? null : new LinkField(field);
		}
	}
}

namespace Sitecore.Resources.Media
{
	public static class MediaManager
	{
		/// <summary>
		/// "/-/media" + the media path in lower case + ".ashx".
		/// </summary>
		public static string GetMediaUrl(MediaItem mediaItem)
		{
			return "/-/media" + mediaItem.InnerItem.Paths.MediaPath.ToLowerInvariant() + ".ashx";
		}
	}
}

namespace Sitecore.Links
{
	public static class LinkManager
	{
		/// <summary>
		/// The content path in lower case.
		/// </summary>
		public static string GetItemUrl(Item item)
		{
			return item.Paths.ContentPath.ToLowerInvariant();
		}
	}
}

namespace Sitecore.Web.UI.WebControls
{
	public static class FieldRenderer
	{
		/// <summary>
		/// An image field as an img tag ("" without media), any other field as its raw value, a missing field as "".
		/// </summary>
		public static string Render(Item item, string fieldName)
		{
			var field = item.Fields[fieldName];

			if (field == null)
			{
				return string.Empty;
			}

			if (!field.Value.StartsWith("<image"))
			{
				return field.Value;
			}

			var image = (ImageField)field;
			return image.MediaItem == null ? string.Empty : string.Format("<img src=\"{0}\" alt=\"{1}\" />", MediaManager.GetMediaUrl((MediaItem)image.MediaItem), image.Alt);
		}
	}
}
