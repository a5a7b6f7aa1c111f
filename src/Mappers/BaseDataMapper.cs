/*
 * Shared base for the read-only mappers: it accepts any configuration of type T, ignores writes
 * back to Sitecore, and checks the configuration and context types before calling the typed
 * overload.
 */
using Glass.Mapper;
using Glass.Mapper.Configuration;
using Glass.Mapper.Sc;
using Sitecore.Exceptions;

namespace MivaVex.GlassMapper.SC.Mappers
{
	public abstract class BaseDataMapper<T> : AbstractDataMapper where T : AbstractPropertyConfiguration
	{
		public override bool CanHandle(AbstractPropertyConfiguration configuration, Context context)
		{
			return configuration is T;
		}

		public override void MapToCms(AbstractDataMappingContext mappingContext)
		{
			// Force no CMS mapping
		}

		public override object MapToProperty(AbstractDataMappingContext mappingContext)
		{
			// Both lines are as-casts, so a type mismatch yields null, and the checks below turn
			// that into an explicit exception instead of a failure inside the subclass.
			var config = Configuration as T;
			var scMappingContext = mappingContext as SitecoreDataMappingContext;

			if (config == null)
			{
				throw new InvalidTypeException(string.Format("A property configuration with type '{0}' was expected", typeof(T).Name));
			}

			if (scMappingContext == null)
			{
				throw new InvalidTypeException("A sitecore data mapping context was expected");
			}

			return MapToProperty(scMappingContext, config);
		}

		public abstract object MapToProperty(SitecoreDataMappingContext scContext, T configuration);
	}
}
