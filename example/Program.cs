/*
 * Builds a small in-memory content tree, describes how each HomePage property is filled, and
 * prints the model mapped from the Home item. The order matters: the items must exist before their
 * ids are written into Home's raw field values. Every configuration must be built before
 * Context.Load, and every mapper must be registered before Load, because Load fixes one mapper on
 * each property. The Teaser configuration is loaded next to HomePage's so the Child property has a
 * type configuration to map the matching child onto.
 */
using System;
using System.Collections.Generic;
using Glass.Mapper;
using Glass.Mapper.Sc;
using Glass.Mapper.Sc.Configuration.Fluent;
using MivaVex.GlassMapper.SC.Mappers;
using Sitecore.Data;

namespace MivaVex.GlassMapper.SC.Example
{
	public class HomePage
	{
		public string Image { get; set; }

		public string ImageUrl { get; set; }

		public string Body { get; set; }

		public Teaser Teaser { get; set; }

		public string AuthorPath { get; set; }

		public LinkDetails Link { get; set; }

		public string LinkUrl { get; set; }
	}

	public class Teaser
	{
		public string Title { get; set; }
	}

	/// <summary>
	/// Does the host's part: builds a content tree, configures the models, registers the mappers and
	/// maps the home page.
	/// </summary>
	public static class Program
	{
		/// <summary>
		/// Fresh per run and different from the Guid.Empty that the other items use, so News and
		/// Spring sale differ only by template.
		/// </summary>
		private static readonly Guid FolderTemplate = Guid.NewGuid();

		private static readonly Guid TeaserTemplate = Guid.NewGuid();

		public static void Main()
		{
			var database = new Database();
			// Root is /sitecore, so this is /sitecore/content, the prefix that content paths and
			// item URLs drop.
			var content = database.Root.Add("content", Guid.Empty);
			// The logo's media path is /Images/Logo, so MediaManager.GetMediaUrl gives
			// /-/media/images/logo.ashx.
			var logo = database.Root.Add("media library", Guid.Empty).Add("Images", Guid.Empty).Add("Logo", Guid.Empty);
			var author = content.Add("Authors", FolderTemplate).Add("Jane Doe", Guid.Empty);
			var about = content.Add("About", Guid.Empty);
			var home = content.Add("Home", Guid.Empty, new Dictionary<string, string>
			{
				["Image"] = "<image mediaid=\"" + logo.ID.Guid.ToString("B") + "\" alt=\"Logo\" />",
				["Body"] = "<p>Welcome home</p>",
				["Author"] = author.ID.Guid.ToString("B"),
				["Link"] = "<link linktype=\"internal\" text=\"About us\" target=\"New Browser\" id=\"" + about.ID.Guid.ToString("B") + "\" />"
			});
			// News comes first but has the folder template, so the Child mapping skips it and
			// picks Spring sale.
			home.Add("News", FolderTemplate, new Dictionary<string, string> { ["Title"] = "News folder" });
			home.Add("Spring sale", TeaserTemplate, new Dictionary<string, string> { ["Title"] = "Spring sale teaser" });

			var homePage = new SitecoreType<HomePage>();
			homePage.MediaItemField(x => x.Image).FieldName("Image");
			// Reads the same Image field as the line above; the tests expect the default format to
			// give an img tag and the Url format only the src value.
			homePage.MediaItemField(x => x.ImageUrl).FieldName("Image").OutputFormat(MediaItemOutputFormats.Url);
			// Body does not start with "<image", so FieldRenderer.Render returns its raw value
			// unchanged.
			homePage.RenderedField(x => x.Body).FieldName("Body");
			homePage.Child(x => x.Teaser).TemplateId(TeaserTemplate).TargetType(typeof(Teaser));
			homePage.ItemPath(x => x.AuthorPath).FieldName("Author");
			homePage.LinkField(x => x.Link).FieldName("Link");
			// AfterMap replaces the LinkDetails with the value the lambda returns, so this
			// property gets only the URL, "/about".
			homePage.LinkField(x => x.LinkUrl).FieldName("Link").AfterMap(x => x.Url);
			var teaser = new SitecoreType<Teaser>();
			teaser.RenderedField(x => x.Title).FieldName("Title");

			var context = new Context();
			context.AddDataMapper(() => new MediaItemFieldMapper());
			context.AddDataMapper(() => new RenderedFieldMapper());
			context.AddDataMapper(() => new ChildMapper());
			context.AddDataMapper(() => new ItemPathMapper());
			context.AddDataMapper(() => new LinkFieldMapper());
			// Load picks the first registered mapper whose CanHandle accepts each property, so the
			// order of the AddDataMapper calls decides ties.
			context.Load(homePage.Config, teaser.Config);

			// GetItem returns null when no item has the id; here it finds Home because every Add
			// registers its item in the database.
			var page = new SitecoreService(database, context).GetItem<HomePage>(home.ID.Guid);
			Console.WriteLine("Image:       " + page.Image);
			Console.WriteLine("Image URL:   " + page.ImageUrl);
			Console.WriteLine("Body:        " + page.Body);
			Console.WriteLine("Teaser:      " + page.Teaser.Title);
			Console.WriteLine("Author path: " + page.AuthorPath);
			// The tests expect the "New Browser" target to be mapped as "_blank".
			Console.WriteLine("Link:        " + page.Link.Url + " \"" + page.Link.Title + "\" " + page.Link.Target);
			Console.WriteLine("Link URL:    " + page.LinkUrl);
		}
	}
}
