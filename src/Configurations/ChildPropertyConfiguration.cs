/*
 * Settings ChildMapper reads: the template a child item must use and the type to map it to.
 */
using System;
using Glass.Mapper.Configuration;

namespace MivaVex.GlassMapper.SC.Configurations
{
	public class ChildPropertyConfiguration : AbstractPropertyConfiguration
	{
		public Guid TemplateId { get; set; }

		public Type TargetType { get; set; }
	}
}
