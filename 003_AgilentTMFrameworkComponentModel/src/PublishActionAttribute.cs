using System;

namespace Agilent.TMFramework.ComponentModel
{
    /// <summary>
    /// Summary description for PublishActionAttribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)] 
    public class PublishActionAttribute : System.Attribute

    {
        private PublishActions m_action = PublishActions.Publish;

        /// <summary>
        /// Provides an action attribute that specifies the 
        /// property transaction type.
        /// </summary>
        public PublishActionAttribute(PublishActions action)
        {
            m_action = action;
        }

        /// <summary>
        /// Provides an action attribute that is defaulted to Publish.
        /// </summary>
        public PublishActionAttribute()
        {
     
        }

        /// <summary>
        /// Gets or sets the publish action for the property.
        /// </summary>
        public PublishActions Actions
        {
            // The setter also changes the action of the shared Default instance if called on it,
            // which would alter what counts as default for every caller.
            get {return m_action;}
            set {m_action = value;}
        }

        /// <summary>
        /// Determines if it is a default attribute or not.
        /// </summary>
        public override bool IsDefaultAttribute() 
        {
            // Publish is the default, so an attribute left at Publish counts as absent to the
            // component model.
            return (m_action == PublishActions.Publish);
        }

        /// <summary>
        /// The default attribute instance.
        /// </summary>
        public static readonly PublishActionAttribute Default = new PublishActionAttribute();
    }
}
