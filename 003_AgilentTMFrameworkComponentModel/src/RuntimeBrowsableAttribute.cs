using System;

namespace Agilent.TMFramework.ComponentModel
{
    /// <summary>
    /// Summary description for RuntimeBrowsableAttribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)] 
    public class RuntimeBrowsableAttribute : System.Attribute

    {
        private bool m_display = true;

        /// <summary>
        /// Provides the ability to whether a property should be browsable during 
        /// runtime.
        /// </summary>
        public RuntimeBrowsableAttribute(bool display)
        {
            m_display = display;
        }

        /// <summary>
        /// Provides the ability to whether a property should be browsable during 
        /// runtime.
        /// </summary>
        public RuntimeBrowsableAttribute()
        {
     
        }

        /// <summary>
        /// Gets or sets whether the property should be 
        /// browsable.
        /// </summary>
        public bool Browsable
        {
            // Browsable is true unless set false, matching the parameterless constructor used by
            // Default.
            get {return m_display;}
            set {m_display = value;}
        }

        /// <summary>
        /// Determines if it is a default attribute or not.
        /// </summary>
        public override bool IsDefaultAttribute()
        {
            bool display = true;
            // True is the default, so only an attribute marking a property hidden at runtime
            // counts as non-default.
            return (m_display == display);
        }

        /// <summary>
        /// The default attribute instance.
        /// </summary>
        public static readonly RuntimeBrowsableAttribute Default = new RuntimeBrowsableAttribute();
    }
}
