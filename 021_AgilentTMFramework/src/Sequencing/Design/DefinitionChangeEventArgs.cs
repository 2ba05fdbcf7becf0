using System;

namespace Agilent.TMFramework.Sequencing.Design
{
    /// <summary>
    /// Provides information about changes to a <see cref="Definition"/> or derived class,
    /// to allow event handlers to respond appropriately.
    /// </summary>
    [Serializable()]
    public class DefinitionChangeEventArgs : EventArgs
    {
        private Definition m_definitionChanged;
        /// <summary>
        /// Defaults to None, but the only constructor always overwrites both fields from its
        /// arguments.
        /// </summary>
        private ChangeCode m_changeCode = ChangeCode.None;

        /// <inheritdoc/>
        public DefinitionChangeEventArgs(Definition definitionChanged, ChangeCode changeCode)
        {
            // Stored exactly as passed; a null definition is not rejected.
            m_definitionChanged = definitionChanged;
            m_changeCode = changeCode;
        }

        /// <summary>
        /// Gets the <see cref="Definition"/> that was changed.
        /// </summary>
        public Definition DefinitionChanged { get { return m_definitionChanged; } }

        /// <summary>
        /// Gets the type of change that occurred that caused the event to fire.
        /// </summary>
        public ChangeCode ChangeCode { get { return m_changeCode; } }
    }
}
