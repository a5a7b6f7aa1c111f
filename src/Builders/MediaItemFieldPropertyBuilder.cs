/*
 * Fluent builder for a media-field property; setters store the field name and output format on the
 * inherited Configuration and return this.
 */
using System;
using System.Linq.Expressions;
using MivaVex.GlassMapper.SC.Configurations;
using Glass.Mapper.Sc.Configuration.Fluent;

namespace MivaVex.GlassMapper.SC.Builders
{
	public class MediaItemFieldPropertyBuilder<T> : AbstractPropertyBuilder<T, MediaItemFieldPropertyConfiguration>
	{
		public MediaItemFieldPropertyBuilder(Expression<Func<T, object>> ex) : base(ex)
		{
		}

		public MediaItemFieldPropertyBuilder<T> FieldName(string fieldName)
		{
			Configuration.FieldName = fieldName;
			return this;
		}

		/// <summary>
		/// If this is never called, the format stays Rendered, the configuration's constructor
		/// default.
		/// </summary>
		public MediaItemFieldPropertyBuilder<T> OutputFormat(MediaItemOutputFormats outputFormat)
		{
			Configuration.OutputFormat = outputFormat;
			return this;
		}
	}
}
