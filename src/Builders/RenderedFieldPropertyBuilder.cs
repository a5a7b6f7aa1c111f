/*
 * Fluent builder for a rendered-field property; FieldName stores the Sitecore field name on the
 * inherited Configuration and returns this for chaining.
 */
using System;
using System.Linq.Expressions;
using MivaVex.GlassMapper.SC.Configurations;
using Glass.Mapper.Sc.Configuration.Fluent;

namespace MivaVex.GlassMapper.SC.Builders
{
	public class RenderedFieldPropertyBuilder<T> : AbstractPropertyBuilder<T, RenderedFieldPropertyConfiguration>
	{
		public RenderedFieldPropertyBuilder(Expression<Func<T, object>> ex) : base(ex)
		{
		}

		public RenderedFieldPropertyBuilder<T> FieldName(string fieldName)
		{
			Configuration.FieldName = fieldName;
			return this;
		}
	}
}
