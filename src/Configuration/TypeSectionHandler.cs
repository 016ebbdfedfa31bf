/*
 * Resolves each section value as a type name and creates instances of those types on request.
 */
using System.Linq;

namespace Alrato.Telamon.Framework.General.Configuration
{
	using Alrato.Telamon.Framework.General.Exceptions;
	using System;
	using System.Configuration;
	using Alrato.Telamon.Framework.General.Helper;

	public class TypeSectionHandler : SectionHandler<Type>
	{
		public TypeSectionHandler(string sectionName) : base(sectionName)
		{}

		protected override Type GetValue(string value)
		{
			var type = Type.GetType(value);
			// An unresolved name fails the whole load, with the offending name attached.
			if (type == null)
				throw new TypeSectionException(value, SectionName, "Error in TypeName");
			return type;
		}

		public object GetObject(string name)
		{
			if (!ContainsName(name))
				return null;
			// Needs a public parameterless constructor on the type.
			return Activator.CreateInstance(this[name]);
		}

		public TObject GetObject<TObject>(string name)
		{
			return Helper.Convert.Cast<TObject>(GetObject(name));	
		}
	}
}
