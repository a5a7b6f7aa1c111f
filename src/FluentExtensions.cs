/*
 * Extension methods on SitecoreType<T> that start each custom property mapping. Each one creates
 * the matching builder from the property expression, adds the builder's Configuration to the
 * type's config, and returns the builder so the field name and other settings can be chained on.
 * The mapper whose CanHandle accepts the property is the one whose BaseDataMapper type argument
 * matches that configuration class.
 */
using System;
using MivaVex.GlassMapper.SC.Builders;
using Glass.Mapper.Sc.Configuration.Fluent;

namespace MivaVex.GlassMapper.SC
{
	public static class FluentExtensions
	{
		/// <summary>
		/// Example: type.MediaItemField(x =&gt;
		/// x.Image).FieldName("Image").OutputFormat(MediaItemOutputFormats.Url) maps Image to the
		/// media URL.
		/// </summary>
		public static MediaItemFieldPropertyBuilder<T> MediaItemField<T>(this SitecoreType<T> type, System.Linq.Expressions.Expression<Func<T, object>> ex)
		{
			var mediaItemFieldPropertyBuilder = new MediaItemFieldPropertyBuilder<T>(ex);

			type.Config.AddProperty(mediaItemFieldPropertyBuilder.Configuration);

			return mediaItemFieldPropertyBuilder;
		}

		public static RenderedFieldPropertyBuilder<T> RenderedField<T>(this SitecoreType<T> type, System.Linq.Expressions.Expression<Func<T, object>> ex)
		{
			var renderedFieldPropertyBuilder = new RenderedFieldPropertyBuilder<T>(ex);

			type.Config.AddProperty(renderedFieldPropertyBuilder.Configuration);

			return renderedFieldPropertyBuilder;
		}

		/// <summary>
		/// Without a later TargetType call, mapping this property throws.
		/// </summary>
		public static ChildPropertyBuilder<T> Child<T>(this SitecoreType<T> type, System.Linq.Expressions.Expression<Func<T, object>> ex)
		{
			var childPropertyBuilder = new ChildPropertyBuilder<T>(ex);

			type.Config.AddProperty(childPropertyBuilder.Configuration);

			return childPropertyBuilder;
		}

		public static ItemPathPropertyBuilder<T> ItemPath<T>(this SitecoreType<T> type, System.Linq.Expressions.Expression<Func<T, object>> ex)
		{
			var itemPathPropertyBuilder = new ItemPathPropertyBuilder<T>(ex);

			type.Config.AddProperty(itemPathPropertyBuilder.Configuration);

			return itemPathPropertyBuilder;
		}

		public static LinkFieldPropertyBuilder<T> LinkField<T>(this SitecoreType<T> type, System.Linq.Expressions.Expression<Func<T, object>> ex)
		{
			var linkFieldPropertyBuilder = new LinkFieldPropertyBuilder<T>(ex);

			type.Config.AddProperty(linkFieldPropertyBuilder.Configuration);

			return linkFieldPropertyBuilder;
		}
	}
}
