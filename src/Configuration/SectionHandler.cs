/*
 * Reads a name/value configuration section and keeps its entries converted to TValue by the
 * derived GetValue, guarding the dictionary with a lock on itself. The constructor registers the
 * handler with SectionManager and loads at once. SectionManager can run the load again after
 * refreshing the section. Readers go through Names, the indexer or ContainsName.
 */
using Alrato.Telamon.Framework.General.Exceptions;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Collections.Specialized;

namespace Alrato.Telamon.Framework.General.Configuration
{
	public abstract class SectionHandler<TValue> : ISectionHandler
	{
		#region Properties

		Dictionary<string, TValue> nameValues = new Dictionary<string, TValue>();

		public string SectionName { get; private set; }
		#endregion
		#region Ctor

		public SectionHandler(string sectionName)
		{
			SectionName = sectionName;
			SectionManager.AddSectionHandler(SectionName, this);
			((ISectionHandler)this).AcquireConfigurationSettings();
		}
		#endregion
		#region Implementation of ISectionHandler

		void ISectionHandler.AcquireConfigurationSettings()
		{
			NameValueCollection sectionData = null;
			// New values are built here first, so a GetValue that throws part-way leaves the old
			// dictionary untouched.
			Dictionary<string, TValue> loaded = new Dictionary<string, TValue>();
			// The lock is held across the read and the refill so readers never see a
			// half-filled dictionary.
			lock (nameValues)
			{
				// A load that throws leaves the previous values in place.
				try
				{
					sectionData = (NameValueCollection)ConfigurationManager.GetSection(SectionName);
				}
				catch (Exception ex)
				{
					throw new SectionException(SectionName, "Error in section " + SectionName, ex);
				}

				// With RequireSection false, a missing section empties the dictionary instead of
				// failing.
				if (sectionData == null && RequireSection)
				{
					throw new SectionException(SectionName, "Section Not Found " + SectionName);
				}

				if (sectionData != null)
				{
					SectionFound = true;
					foreach (string key in sectionData.AllKeys)
					{
						loaded.Add(key, GetValue(sectionData[key]));
					}
				}
				nameValues.Clear();
				foreach (KeyValuePair<string, TValue> pair in loaded)
				{
					nameValues.Add(pair.Key, pair.Value);
				}
			}
		}
		#endregion
		#region abstract members

		protected virtual bool RequireSection
		{
			get
			{
				return true;
			}
		}
		
		protected abstract TValue GetValue(string value);
		#endregion


		public List<string> Names
		{
			// Returns a copy, so callers may enumerate it while a reload runs.
			get { lock (nameValues) { return new List<string>(nameValues.Keys); } }
		}

		public bool SectionFound { get; private set; }

		public TValue this[string name]
		{
			get
			{
				lock (nameValues)
				{
					// Throws KeyNotFoundException for an unknown name; check ContainsName first.
					return nameValues[name];
				}
			}
		}

		public bool ContainsName(string name)
		{
			lock (nameValues)
			{
				return nameValues.ContainsKey(name);
			}
		}
	}
}
