/*
 * Fluent builder for a link-field property; each setter stores a value on the inherited
 * Configuration and returns this for chaining.
 */
using System;
using System.Linq.Expressions;
using MivaVex.GlassMapper.SC.Configurations;
using Glass.Mapper.Sc.Configuration.Fluent;

namespace MivaVex.GlassMapper.SC.Builders
{
	public class LinkFieldPropertyBuilder<T> : AbstractPropertyBuilder<T, LinkFieldPropertyConfiguration>
	{
		public LinkFieldPropertyBuilder(Expression<Func<T, object>> ex) : base(ex)
		{
		}

		public LinkFieldPropertyBuilder<T> FieldName(string fieldName)
		{
			Configuration.FieldName = fieldName;
			return this;
		}

		/// <summary>
		/// LinkFieldMapper applies this to the built LinkDetails, so AfterMap(l =&gt; l.Url) maps
		/// the URL string instead of the whole details object.
		/// </summary>
		public LinkFieldPropertyBuilder<T> AfterMap<TK>(Expression<Func<LinkDetails, TK>> expression)
		{
			Configuration.MappingExpression = expression;
			return this;
		}
	}
}
