/*
 * Holds the image field name and output format for MediaItemFieldMapper; the constructor sets the
 * format to Rendered.
 */
using Glass.Mapper.Configuration;

namespace MivaVex.GlassMapper.SC.Configurations
{
	public class MediaItemFieldPropertyConfiguration : AbstractPropertyConfiguration
	{
		public MediaItemFieldPropertyConfiguration()
		{
			OutputFormat = MediaItemOutputFormats.Rendered;
		}

		public string FieldName { get; set; }

		public MediaItemOutputFormats OutputFormat { get; set; }
	}
}
