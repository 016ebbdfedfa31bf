/*
 * A section exception that also records the type name string that could not be resolved, as raised
 * by TypeSectionHandler when Type.GetType returns null.
 */
namespace Alrato.Telamon.Framework.General.Exceptions
{
	using System;
	using System.Runtime.Serialization;

	[Serializable]
	public class TypeSectionException : SectionException
	{
		#region Ctor

		public TypeSectionException(string typeName, string sectionName, string message)
			: base(sectionName, message)
		{
			TypeName = typeName;
		}

		public TypeSectionException(string typeName, string sectionName, string message, Exception inner)
			: base(sectionName, message, inner)
		{
			TypeName = typeName;
		}

		protected TypeSectionException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{}
		#endregion

		/// <summary>
		/// Holds the raw text taken from the configuration.
		/// </summary>
		public string TypeName { get; private set; }
	}
}
