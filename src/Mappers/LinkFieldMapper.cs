/*
 * Turns a Sitecore link field into LinkDetails holding text, URL and HTML target. If a lambda was
 * configured, it returns the lambda's result on those details instead. The helper methods
 * translate the stored target and link type into browser values.
 */
using System;
using MivaVex.GlassMapper.SC.Configurations;
using Glass.Mapper.Sc;
using Sitecore.Data.Fields;
using Sitecore.Data.Items;
using Sitecore.Exceptions;
using Sitecore.Links;
using Sitecore.Resources.Media;

namespace MivaVex.GlassMapper.SC.Mappers
{
	public class LinkFieldMapper : BaseDataMapper<LinkFieldPropertyConfiguration>
	{
		public override object MapToProperty(SitecoreDataMappingContext scContext, LinkFieldPropertyConfiguration configuration)
		{
			if (string.IsNullOrEmpty(configuration.FieldName))
			{
				throw new ConfigurationException("A sitecore field name was expected");
			}

			var item = scContext.Item;

			if (!string.IsNullOrEmpty(configuration.FieldName))
			{
				LinkField linkField = item.Fields[configuration.FieldName];
				
				var link = GetLink(linkField);

				// Without a link, the lambda is skipped and null is returned.
				if (link != null && configuration.MappingExpression != null)
				{
					return configuration.MappingExpression.Compile().DynamicInvoke(link);
				}

				return link;
			}

			return null;
		}

		private LinkDetails GetLink(LinkField linkField)
		{
			// && binds tighter than ||, so this returns null when the field is absent, or when an
			// internal or media link has no target item.
			if (linkField == null || (linkField.LinkType.Equals("internal", StringComparison.InvariantCultureIgnoreCase) || linkField.LinkType.Equals("media", StringComparison.InvariantCultureIgnoreCase)) && linkField.TargetItem == null)
			{
				return null;
			}
				
			var linkDetails = new LinkDetails
			{
				Target = GetLinkTarget(linkField),
				Title = linkField.Text,
				Url = GetLinkUrl(linkField)
			};
				
			return linkDetails;
		}

		private static string GetLinkTarget(LinkField linkField)
		{
			// For example, New Browser becomes _blank; any other value passes through unchanged.
			switch (linkField.Target)
			{
				case "New Browser":
					return "_blank";
				case "Active Browser":
					return "_self";
				default:
					return linkField.Target;
			}
		}

		public static string GetLinkUrl(LinkField linkField)
		{
			// The type is lower-cased first, so Internal matches. Anchor top gives #top, an empty
			// anchor gives an empty string, and any other type returns the stored Url.
			switch (linkField.LinkType.ToLower())
			{
				case "internal":
					return LinkManager.GetItemUrl(linkField.TargetItem);
				case "media":
					return MediaManager.GetMediaUrl((MediaItem)linkField.TargetItem);
				case "anchor":
					return (string.IsNullOrEmpty(linkField.Anchor)) ? string.Empty : ("#" + linkField.Anchor);
			}

			return linkField.Url;
		}
	}
}
