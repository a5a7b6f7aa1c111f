/*
 * Holds the lookup field whose target item's content path ItemPathMapper returns.
 */
using Glass.Mapper.Configuration;

namespace MivaVex.GlassMapper.SC.Configurations
{
	public class ItemPathPropertyConfiguration : AbstractPropertyConfiguration
	{
		public string FieldName { get; set; }
	}
}
