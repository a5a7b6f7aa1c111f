/*
 * Maps a page through the same path the host uses, one property at a time, and checks what each
 * mapper yields. Every test gets its own Database with a content root, a media Logo and an About
 * page. Page adds an item that holds one raw field called "Field". Map takes a callback that
 * configures Model.Value, then loads that configuration with Teaser's into a new Context that has
 * the five mappers. It reads Value back through SitecoreService.GetItem. The expected strings
 * follow from where the Logo and About items sit in the tree.
 */
using System;
using System.Collections.Generic;
using Glass.Mapper;
using Glass.Mapper.Sc;
using Glass.Mapper.Sc.Configuration.Fluent;
using MivaVex.GlassMapper.SC.Configurations;
using MivaVex.GlassMapper.SC.Mappers;
using Sitecore.Data;
using Sitecore.Data.Items;
using Sitecore.Exceptions;
using Xunit;

namespace MivaVex.GlassMapper.SC.Tests
{
	public class Model
	{
		public object Value { get; set; }
	}

	public class Teaser
	{
		public string Title { get; set; }
	}

	/// <summary>
	/// Each test maps a page as the host does: FluentExtensions on a SitecoreType, a Context with the
	/// five mappers and SitecoreService.GetItem.
	/// </summary>
	public class MapperTests
	{
		/// <summary>
		/// Static, so every test uses the same teaser template; it differs from the Guid.Empty of
		/// the other items.
		/// </summary>
		private static readonly Guid TeaserTemplate = Guid.NewGuid();

		/// <summary>
		/// xUnit builds a new instance for each test, so no test sees items added by another.
		/// </summary>
		private readonly Database _database = new Database();

		private readonly Item _content;

		private readonly Item _logo;

		private readonly Item _about;

		public MapperTests()
		{
			_content = _database.Root.Add("content", Guid.Empty);
			// Sits directly under the media library, so its media URL is /-/media/logo.ashx.
			_logo = _database.Root.Add("media library", Guid.Empty).Add("Logo", Guid.Empty);
			// Its content path is /About; as a link its URL is lowercased to /about.
			_about = _content.Add("About", Guid.Empty);
		}

		private static string Id(Item item)
		{
			// The braced "B" form is the one the field values hold, and Guid.TryParse accepts it.
			return item.ID.Guid.ToString("B");
		}

		/// <summary>
		/// A page whose field "Field" holds the raw value; no field when it is null.
		/// </summary>
		private Item Page(string value)
		{
			// Every call adds another child named Page; the same name is harmless because items
			// are keyed by their own random ID.
			return _content.Add("Page", Guid.Empty, value == null ? null : new Dictionary<string, string> { ["Field"] = value });
		}

		/// <summary>
		/// Builds a new Context each time because Load fixes a mapper on the shared property
		/// configuration. Teaser is loaded as well, since GetTypeConfiguration throws for a type
		/// that was never loaded.
		/// </summary>
		private object Map(Item page, Action<SitecoreType<Model>> configure)
		{
			var model = new SitecoreType<Model>();
			configure(model);
			var teaser = new SitecoreType<Teaser>();
			teaser.RenderedField(x => x.Title).FieldName("Title");

			var context = new Context();
			context.AddDataMapper(() => new MediaItemFieldMapper());
			context.AddDataMapper(() => new RenderedFieldMapper());
			context.AddDataMapper(() => new ChildMapper());
			context.AddDataMapper(() => new ItemPathMapper());
			context.AddDataMapper(() => new LinkFieldMapper());
			context.Load(model.Config, teaser.Config);

			return new SitecoreService(_database, context).GetItem<Model>(page.ID.Guid).Value;
		}

		[Fact]
		public void MediaItemFieldRendersTheImageOrGivesItsUrl()
		{
			var page = Page("<image mediaid=\"" + Id(_logo) + "\" alt=\"Logo\" />");

			Assert.Equal("<img src=\"/-/media/logo.ashx\" alt=\"Logo\" />", Map(page, t => t.MediaItemField(x => x.Value).FieldName("Field")));
			Assert.Equal("/-/media/logo.ashx", Map(page, t => t.MediaItemField(x => x.Value).FieldName("Field").OutputFormat(MediaItemOutputFormats.Url)));
		}

		[Fact]
		public void RenderedFieldGivesTheRenderedValueNotTheRawOne()
		{
			var page = Page("<image mediaid=\"" + Id(_logo) + "\" alt=\"Logo\" />");

			Assert.Equal("<img src=\"/-/media/logo.ashx\" alt=\"Logo\" />", Map(page, t => t.RenderedField(x => x.Value).FieldName("Field")));
		}

		[Fact]
		public void ChildMapsTheFirstChildWithTheTemplateOntoTargetType()
		{
			var page = Page(null);
			// Added first but with another template, so it shows that the template filters before
			// order.
			page.Add("Other", Guid.NewGuid(), new Dictionary<string, string> { ["Title"] = "Other" });
			page.Add("First", TeaserTemplate, new Dictionary<string, string> { ["Title"] = "First" });
			page.Add("Second", TeaserTemplate, new Dictionary<string, string> { ["Title"] = "Second" });

			var teaser = Assert.IsType<Teaser>(Map(page, t => t.Child(x => x.Value).TemplateId(TeaserTemplate).TargetType(typeof(Teaser))));
			Assert.Equal("First", teaser.Title);
		}

		[Fact]
		public void ItemPathGivesTheLookupTargetsContentPath()
		{
			// The field holds About's id; the content path keeps its case, unlike a link URL.
			Assert.Equal("/About", Map(Page(Id(_about)), t => t.ItemPath(x => x.Value).FieldName("Field")));
		}

		[Fact]
		public void LinkFieldGivesLinkDetailsOrTheAfterMapValue()
		{
			var page = Page("<link linktype=\"internal\" text=\"About us\" target=\"New Browser\" id=\"" + Id(_about) + "\" />");

			var link = Assert.IsType<LinkDetails>(Map(page, t => t.LinkField(x => x.Value).FieldName("Field")));
			Assert.Equal(("/about", "About us", "_blank"), (link.Url, link.Title, link.Target));
			// AfterMap receives the LinkDetails, and its return value becomes the property value.
			Assert.Equal("ABOUT US", Map(page, t => t.LinkField(x => x.Value).FieldName("Field").AfterMap(x => x.Title.ToUpper())));
		}

		[Theory]
		[InlineData("<link linktype=\"media\" target=\"Active Browser\" id=\"LOGO\" />", "/-/media/logo.ashx", "_self")]
		[InlineData("<link linktype=\"anchor\" anchor=\"top\" target=\"_parent\" />", "#top", "_parent")]
		[InlineData("<link linktype=\"anchor\" />", "", "")]
		[InlineData("<link linktype=\"external\" url=\"https://example.com/\" />", "https://example.com/", "")]
		public void LinkFieldGivesEachLinkTypesUrlAndTarget(string value, string url, string target)
		{
			// InlineData must be constant, so LOGO stands in the data and is swapped here for the
			// logo's real id.
			var link = (LinkDetails)Map(Page(value.Replace("LOGO", Id(_logo))), t => t.LinkField(x => x.Value).FieldName("Field"));

			Assert.Equal((url, target), (link.Url, link.Target));
		}

		[Theory]
		[InlineData("<link linktype=\"internal\" id=\"{00000000-0000-0000-0000-000000000001}\" />")]
		[InlineData("<link linktype=\"media\" />")]
		[InlineData(null)]
		public void LinkFieldGivesNullWithoutRunningAfterMapWhenNoLinkCanBeBuilt(string value)
		{
			// Covers an id that names no item, a media link with no id, and no field at all. Null,
			// not "ran", shows that AfterMap was skipped.
			Assert.Null(Map(Page(value), t => t.LinkField(x => x.Value).FieldName("Field").AfterMap(x => "ran")));
		}

		[Fact]
		public void MissingOrBrokenDataGivesEmptyValues()
		{
			Action<SitecoreType<Model>> mediaUrl = t => t.MediaItemField(x => x.Value).FieldName("Field").OutputFormat(MediaItemOutputFormats.Url);
			Action<SitecoreType<Model>> itemPath = t => t.ItemPath(x => x.Value).FieldName("Field");

			Assert.Equal("", Map(Page(null), mediaUrl));
			// An image without mediaid resolves no media item, so the URL is "" rather than a
			// broken path.
			Assert.Equal("", Map(Page("<image alt=\"Logo\" />"), mediaUrl));
			Assert.Equal("", Map(Page(null), itemPath));
			Assert.Equal("", Map(Page("{00000000-0000-0000-0000-000000000001}"), itemPath));
			// Page(null) has no children at all, so Child finds no teaser.
			Assert.Null(Map(Page(null), t => t.Child(x => x.Value).TemplateId(TeaserTemplate).TargetType(typeof(Teaser))));
		}

		[Fact]
		public void AnEmptyFieldNameOrAMissingTargetTypeThrowsConfigurationException()
		{
			var page = Page("value");

			// Each configuration lacks one required setting: a field name, or a TargetType for
			// Child.
			foreach (var configure in new Action<SitecoreType<Model>>[]
			{
				t => t.RenderedField(x => x.Value).FieldName(""),
				t => t.MediaItemField(x => x.Value).FieldName(""),
				t => t.ItemPath(x => x.Value).FieldName(""),
				t => t.LinkField(x => x.Value).FieldName(""),
				t => t.Child(x => x.Value).TemplateId(TeaserTemplate)
			})
			{
				Assert.Throws<ConfigurationException>(() => Map(page, configure));
			}
		}

		[Fact]
		public void BaseDataMapperChecksTheConfigurationAndContextTypes()
		{
			var mapper = new ItemPathMapper();
			Assert.True(mapper.CanHandle(new ItemPathPropertyConfiguration(), new Context()));
			Assert.False(mapper.CanHandle(new LinkFieldPropertyConfiguration(), new Context()));

			mapper.Setup(new LinkFieldPropertyConfiguration { FieldName = "Field" });
			// The mapper was set up with a configuration of the wrong type, so it is expected to
			// throw before it needs the null service.
			Assert.Throws<InvalidTypeException>(() => mapper.MapToProperty(new SitecoreDataMappingContext(new Model(), Page(Id(_about)), null)));
			mapper.Setup(new ItemPathPropertyConfiguration { FieldName = "Field" });
			// The configuration is now right, but the context is not a SitecoreDataMappingContext.
			Assert.Throws<InvalidTypeException>(() => mapper.MapToProperty(new AbstractDataMappingContext(new Model())));
		}
	}
}
