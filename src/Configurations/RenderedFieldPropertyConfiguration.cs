/*
 * Holds the field name that RenderedFieldMapper passes to FieldRenderer.
 */
using Glass.Mapper.Configuration;

namespace MivaVex.GlassMapper.SC.Configurations
{
	public class RenderedFieldPropertyConfiguration : AbstractPropertyConfiguration
	{
		public string FieldName { get; set; }
	}
}
