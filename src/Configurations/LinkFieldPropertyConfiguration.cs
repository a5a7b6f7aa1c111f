/*
 * Holds the link field name and an optional lambda that LinkFieldMapper runs on the resulting
 * LinkDetails.
 */
using System.Linq.Expressions;
using Glass.Mapper.Configuration;

namespace MivaVex.GlassMapper.SC.Configurations
{
	public class LinkFieldPropertyConfiguration : AbstractPropertyConfiguration
	{
		public string FieldName { get; set; }

		public LambdaExpression MappingExpression { get; set; }
	}
}
