/*
 * Fluent builder for an item-path property; FieldName writes onto the inherited Configuration and
 * returns this for chaining.
 */
using System;
using System.Linq.Expressions;
using MivaVex.GlassMapper.SC.Configurations;
using Glass.Mapper.Sc.Configuration.Fluent;

namespace MivaVex.GlassMapper.SC.Builders {
	public class ItemPathPropertyBuilder<T> : AbstractPropertyBuilder<T, ItemPathPropertyConfiguration> {
		public ItemPathPropertyBuilder(Expression<Func<T, object>> ex) : base(ex) {
		}

		/// <summary>
		/// ItemPathMapper throws if this is left null or empty.
		/// </summary>
		public ItemPathPropertyBuilder<T> FieldName(string fieldName) {
			Configuration.FieldName = fieldName;
			return this;
		}
	}
}
