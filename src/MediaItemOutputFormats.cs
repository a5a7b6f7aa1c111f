/*
 * Choices for MediaItemFieldMapper: rendered field output or the media URL.
 */
namespace MivaVex.GlassMapper.SC
{
	public enum MediaItemOutputFormats
	{
		Rendered,
		Url
	}
}
