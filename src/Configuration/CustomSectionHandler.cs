/*
 * Loads one configuration section, cast to TSection, into Values when constructed. The constructor
 * registers the handler with SectionManager first, so that ReloadAllSections can later re-run the
 * same load.
 */
namespace Alrato.Telamon.Framework.General.Configuration
{
    using Alrato.Telamon.Framework.General.Exceptions;
    using System;
    using System.Configuration;

    public abstract class CustomSectionHandler<TSection> : ISectionHandler
    {
        #region Implementation of ISectionHandler

        void ISectionHandler.AcquireConfigurationSettings()
        {
            // Reset first, so a load that throws leaves Values at its default rather than keeping
            // the previous section.
            Values = default(TSection);
            try
            {
                // A section of another type fails the cast here and is reported as a
                // SectionException with the cast error inside.
                Values = (TSection)ConfigurationManager.GetSection(SectionName);
            }
            catch (Exception ex)
            {
                throw new SectionException(SectionName, "Error in section " + SectionName, ex);
            }
            
            SectionFound = Values != null;
            if (!SectionFound && RequireSection)
            {
                throw new SectionException(SectionName, "Section Not Found " + SectionName);
            }
        }

        #endregion
        #region abstract members
        /// <summary>
        /// Override to return false when the section is optional; SectionFound then reports whether
        /// the section was present.
        /// </summary>
        protected virtual bool RequireSection
        {
            get
            {
                return true;
            }
        }
        #endregion
        #region Properties
        public string SectionName { get; private set; }
        #endregion
        #region Ctor

        public CustomSectionHandler(string sectionName)
        {
            SectionName = sectionName;
            SectionManager.AddSectionHandler(SectionName, this);
            ((ISectionHandler)this).AcquireConfigurationSettings();
		}
		#endregion
		#region Implementation of ISectionHandler
		public TSection Values { get; private set; }

		public bool SectionFound { get; private set; }
		#endregion
	}
}
