/*
 * Exceptions for configuration sections that fail to load, carrying the section name so callers
 * can tell which section failed.
 */
using System;
using System.Runtime.Serialization;

namespace Alrato.Telamon.Framework.General.Exceptions
{
	[Serializable]
	public class SectionException : Exception
	{
		#region Ctor
		public SectionException(string sectionName, string message)
			: base(message)
		{
			SectionName = sectionName;
		}

		public SectionException(string sectionName, string message, Exception inner)
			: base(message, inner)
		{
			SectionName = sectionName;
		}

		/// <summary>
		/// Used when the exception is deserialized.
		/// </summary>
		protected SectionException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{}
		#endregion

		public string SectionName { get; set; }
	}

	[Serializable]
	public class SectionKeyNotFoundException : SectionException
	{
		#region Ctor
		/// <summary>
		/// A key lookup failure within a section, with the message built from both the key and the
		/// section name.
		/// </summary>
		public SectionKeyNotFoundException(string sectionName, string key)
			: base(sectionName, string.Format("{0} not found in found in {1}",key,sectionName))
		{}

		protected SectionKeyNotFoundException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{}
		#endregion
	}
}
