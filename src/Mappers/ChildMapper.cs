/*
 * Maps a property to the first child of the current item that uses the configured template, loaded
 * through the Sitecore service as TargetType, or to null if no child matches. GetItem is generic
 * and TargetType is only known at run time, so reflection finds the GetItem overload that takes
 * three parameters with a leading Guid and closes it over TargetType.
 */
using System;
using System.Linq;
using System.Reflection;
using MivaVex.GlassMapper.SC.Configurations;
using Glass.Mapper.Sc;
using Sitecore.Data;
using Sitecore.Exceptions;

namespace MivaVex.GlassMapper.SC.Mappers
{
	public class ChildMapper : BaseDataMapper<ChildPropertyConfiguration>
	{
		public override object MapToProperty(SitecoreDataMappingContext scContext, ChildPropertyConfiguration configuration)
		{
			if (configuration.TargetType == null)
			{
				throw new ConfigurationException("A target type was expected");
			}

			var childItem = scContext.Item.Children.FirstOrDefault(x => x.TemplateID == new ID(configuration.TemplateId));

			if (childItem != null)
			{
				var methodInfo = typeof (ISitecoreService).GetMethods()
				                                          .Select(m => new {m, parameters = m.GetParameters()})
				                                          .Where(m => m.m.Name == "GetItem" && m.parameters.Length == 3 && m.parameters.First().ParameterType == typeof (Guid))
				                                          .Select(m => m.m).FirstOrDefault();

				var genericMethodInfo = methodInfo.MakeGenericMethod(configuration.TargetType);

				return genericMethodInfo.Invoke(scContext.Service, new object[] { childItem.ID.Guid, null, null });
			}

			return null;
		}
	}
}
