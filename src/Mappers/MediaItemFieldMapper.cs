/*
 * Maps an image field either to its media URL or, for any other format, to the field's rendered
 * output from FieldRenderer. The rendered output is the default, since the configuration starts as
 * Rendered.
 */
using MivaVex.GlassMapper.SC.Configurations;
using Glass.Mapper.Sc;
using Sitecore.Data.Fields;
using Sitecore.Data.Items;
using Sitecore.Exceptions;
using Sitecore.Resources.Media;
using Sitecore.Web.UI.WebControls;

namespace MivaVex.GlassMapper.SC.Mappers
{
	public class MediaItemFieldMapper : BaseDataMapper<MediaItemFieldPropertyConfiguration>
	{
		public override object MapToProperty(SitecoreDataMappingContext scContext, MediaItemFieldPropertyConfiguration configuration)
		{
			if (string.IsNullOrEmpty(configuration.FieldName))
			{
				throw new ConfigurationException("A sitecore field name was expected");
			}

			switch(configuration.OutputFormat)
			{
				case MediaItemOutputFormats.Url:
					var item = scContext.Item;
					var field = (ImageField)item.Fields[configuration.FieldName];

					// A missing field or an absent media item yields an empty string, not null.
					if (field != null && field.MediaItem != null)
					{
						return MediaManager.GetMediaUrl((MediaItem)field.MediaItem);
					}

					return string.Empty;
				default:
					return FieldRenderer.Render(scContext.Item, configuration.FieldName);
			}
		}
	}
}
