// Stand-in for Glass.Mapper, which no registry here serves: only what src/, the example and the
// tests call, written from those callers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Glass.Mapper.Configuration;
using Sitecore.Data;
using Sitecore.Data.Items;

namespace Glass.Mapper.Configuration
{
	public abstract class AbstractPropertyConfiguration
	{
		/// <summary>
		/// The model property that is configured.
		/// </summary>
		public PropertyInfo PropertyInfo { get; set; }

		/// <summary>
		/// Set by Context.Load to the mapper that fills the property.
		/// </summary>
		public AbstractDataMapper Mapper { get; set; }
	}

	/// <summary>
	/// A model type and the configurations of its properties.
	/// </summary>
	public class TypeConfiguration
	{
		private readonly List<AbstractPropertyConfiguration> _properties = new List<AbstractPropertyConfiguration>();

		public TypeConfiguration(Type type)
		{
			Type = type;
		}

		public Type Type { get; private set; }

		public IEnumerable<AbstractPropertyConfiguration> Properties
		{
			get { return _properties; }
		}

		public void AddProperty(AbstractPropertyConfiguration property)
		{
			_properties.Add(property);
		}
	}
}

namespace Glass.Mapper.Sc.Configuration.Fluent
{
	public class SitecoreType<T>
	{
		public SitecoreType()
		{
			Config = new TypeConfiguration(typeof(T));
		}

		public TypeConfiguration Config { get; private set; }
	}

	public abstract class AbstractPropertyBuilder<T, TConfig> where TConfig : AbstractPropertyConfiguration, new()
	{
		protected AbstractPropertyBuilder(Expression<Func<T, object>> ex)
		{
			// A value-type property arrives wrapped in a Convert.
			var body = ex.Body is UnaryExpression unary ? unary.Operand : ex.Body;

			Configuration = new TConfig { PropertyInfo = (PropertyInfo)((MemberExpression)body).Member };
		}

		public TConfig Configuration { get; private set; }
	}
}

namespace Glass.Mapper
{
	public abstract class AbstractDataMapper
	{
		/// <summary>
		/// The property configuration that the mapper was chosen for.
		/// </summary>
		public AbstractPropertyConfiguration Configuration { get; private set; }

		public void Setup(AbstractPropertyConfiguration configuration)
		{
			Configuration = configuration;
		}

		public abstract bool CanHandle(AbstractPropertyConfiguration configuration, Context context);

		public abstract void MapToCms(AbstractDataMappingContext mappingContext);

		public abstract object MapToProperty(AbstractDataMappingContext mappingContext);
	}

	public class AbstractDataMappingContext
	{
		public AbstractDataMappingContext(object obj)
		{
			Object = obj;
		}

		/// <summary>
		/// The model being mapped.
		/// </summary>
		public object Object { get; private set; }
	}

	/// <summary>
	/// Holds the registered data mappers and the loaded type configurations.
	/// </summary>
	public class Context
	{
		private readonly List<Func<AbstractDataMapper>> _dataMappers = new List<Func<AbstractDataMapper>>();

		private readonly Dictionary<Type, TypeConfiguration> _typeConfigurations = new Dictionary<Type, TypeConfiguration>();

		/// <summary>
		/// A factory, so that each property gets a mapper of its own.
		/// </summary>
		public void AddDataMapper(Func<AbstractDataMapper> factory)
		{
			_dataMappers.Add(factory);
		}

		/// <summary>
		/// Gives each property the first mapper whose CanHandle accepts it.
		/// </summary>
		public void Load(params TypeConfiguration[] configurations)
		{
			foreach (var configuration in configurations)
			{
				foreach (var property in configuration.Properties)
				{
					property.Mapper = _dataMappers.Select(factory => factory()).First(mapper => mapper.CanHandle(property, this));
					property.Mapper.Setup(property);
				}

				_typeConfigurations[configuration.Type] = configuration;
			}
		}

		public TypeConfiguration GetTypeConfiguration(Type type)
		{
			return _typeConfigurations[type];
		}
	}
}

namespace Glass.Mapper.Sc
{
	public class SitecoreDataMappingContext : AbstractDataMappingContext
	{
		public SitecoreDataMappingContext(object obj, Item item, ISitecoreService service) : base(obj)
		{
			Item = item;
			Service = service;
		}

		public Item Item { get; private set; }

		public ISitecoreService Service { get; private set; }
	}

	public interface ISitecoreService
	{
		T GetItem<T>(Guid id, bool isLazy = false, bool inferType = false) where T : class;
	}

	/// <summary>
	/// Maps items of a database onto models whose types the context has loaded.
	/// </summary>
	public class SitecoreService : ISitecoreService
	{
		private readonly Database _database;

		private readonly Context _context;

		public SitecoreService(Database database, Context context)
		{
			_database = database;
			_context = context;
		}

		/// <summary>
		/// Null when there is no such item; the two flags are not used here.
		/// </summary>
		public T GetItem<T>(Guid id, bool isLazy = false, bool inferType = false) where T : class
		{
			var item = _database.GetItem(new ID(id));

			if (item == null)
			{
				return null;
			}

			var model = Activator.CreateInstance<T>();

			foreach (var property in _context.GetTypeConfiguration(typeof(T)).Properties)
			{
				property.PropertyInfo.SetValue(model, property.Mapper.MapToProperty(new SitecoreDataMappingContext(model, item, this)));
			}

			return model;
		}
	}
}
