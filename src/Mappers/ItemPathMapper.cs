/*
 * Maps a property to the content path of the item a lookup field points to, or to an empty string
 * when the field is missing or points nowhere.
 */
using MivaVex.GlassMapper.SC.Configurations;
using Glass.Mapper.Sc;
using Sitecore.Exceptions;

namespace MivaVex.GlassMapper.SC.Mappers
{
	public class ItemPathMapper : BaseDataMapper<ItemPathPropertyConfiguration>
	{
		public override object MapToProperty(SitecoreDataMappingContext scContext, ItemPathPropertyConfiguration configuration)
		{
			// This is checked at mapping time, not when the builder is configured.
			if (string.IsNullOrEmpty(configuration.FieldName))
			{
				throw new ConfigurationException("A sitecore field name was expected");
			}

			var item = scContext.Item;
			var field = (Sitecore.Data.Fields.LookupField)item.Fields[configuration.FieldName];

			if (field == null || field.TargetItem == null)
			{
				return string.Empty;
			}
			
			return field.TargetItem.Paths.ContentPath;
		}
	}
}
