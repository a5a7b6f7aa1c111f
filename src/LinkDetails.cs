/*
 * Plain result of LinkFieldMapper: link text, resolved URL and HTML target value.
 */
namespace MivaVex.GlassMapper.SC
{
	public class LinkDetails
	{
		public string Title { get; set; }

		public string Url { get; set; }

		public string Target { get; set; }
	}
}
