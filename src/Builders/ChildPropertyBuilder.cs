/*
 * Fluent builder for a child-item property: each setter writes onto the inherited Configuration
 * and returns this, so calls chain.
 */
using System;
using System.Linq.Expressions;
using MivaVex.GlassMapper.SC.Configurations;
using Glass.Mapper.Sc.Configuration.Fluent;

namespace MivaVex.GlassMapper.SC.Builders
{
	public class ChildPropertyBuilder<T> : AbstractPropertyBuilder<T, ChildPropertyConfiguration>
	{
		public ChildPropertyBuilder(Expression<Func<T, object>> ex) : base(ex)
		{
		}

		public ChildPropertyBuilder<T> TemplateId(Guid templateId)
		{
			Configuration.TemplateId = templateId;
			return this;
		}

		/// <summary>
		/// Required: ChildMapper throws when TargetType is null.
		/// </summary>
		public ChildPropertyBuilder<T> TargetType(Type targetType)
		{
			Configuration.TargetType = targetType;
			return this;
		}
	}
}
