/*
 * Maps a property to the output of Sitecore's FieldRenderer for the named field on the current
 * item, so the value comes back as rendered markup rather than raw field data.
 */
using MivaVex.GlassMapper.SC.Configurations;
using Glass.Mapper.Sc;
using Sitecore.Exceptions;
using Sitecore.Web.UI.WebControls;

namespace MivaVex.GlassMapper.SC.Mappers
{
	public class RenderedFieldMapper : BaseDataMapper<RenderedFieldPropertyConfiguration>
	{
		public override object MapToProperty(SitecoreDataMappingContext scContext, RenderedFieldPropertyConfiguration configuration)
		{
			if (string.IsNullOrEmpty(configuration.FieldName))
			{
				throw new ConfigurationException("A sitecore field name was expected");
			}

			return FieldRenderer.Render(scContext.Item, configuration.FieldName);
		}
	}
}
