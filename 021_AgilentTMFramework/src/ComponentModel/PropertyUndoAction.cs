/*
 * Captures the current value of a named public property by reflection when built, and on undo
 * writes that value back while keeping the value it replaced. Because it returns itself, the same
 * object then serves as the redo action. For Definition targets, undo registration and reference
 * validation are switched off around the write and restored afterwards. After PerformInvalidate,
 * PerformUndo returns null without touching anything.
 */
using System;

using Agilent.TMFramework.Sequencing.Design;

namespace Agilent.TMFramework.ComponentModel
{
    /// <summary>
    /// Encapsulates a single action that saves off the value initially, and undoes
    /// by changing to the saved value.
    /// </summary>
    public class PropertyUndoAction : UndoAction
    {
        #region Data
        private object m_dataObject;
        private object m_propertyValue;
        private string m_propertyName;
        #endregion

        #region Constructor
        public PropertyUndoAction(object dataObject, string propertyName) :
            base()
        {
            // With a null object or empty name the fields stay null, so PerformUndo later returns
            // null.
            if (dataObject == null || propertyName == null || propertyName.Length == 0)
            {
                return;
            }
            Type type = dataObject.GetType();
            System.Reflection.PropertyInfo info = type.GetProperty(propertyName);
            m_propertyValue = info.GetValue(dataObject, null);
            m_dataObject = dataObject;
            m_propertyName = propertyName;
            if (m_dataObject is Agilent.TMFramework.Sequencing.Design.NamedDefinition)
            {
                // A definition named "Seq" with property "Header" gives the action the name
                // "Seq.Header".
                this.Name = string.Format("{0}.{1}", ((NamedDefinition)dataObject).Name, propertyName);
            }
            else
            {
                this.Name = propertyName;
            }

        }
        #endregion

        #region Undo support
        /// <summary>
        /// Overrides base class to provide an undo mechanism.
        /// </summary>
        /// <returns>Redo function.</returns>
        protected override UndoAction PerformUndo()
        {
            if (m_dataObject == null || m_propertyName == null || m_propertyName.Length == 0)
            {
                return null;
            }

            Type type = m_dataObject.GetType();
            System.Reflection.PropertyInfo info = type.GetProperty(m_propertyName);

            // The value being replaced is read before the write so it can become the redo value.
            object tmpValue = info.GetValue(m_dataObject, null);

            // Disable any further undo processing.
            bool oldAllowUndo = false;
            bool oldAllowReferenceValidation = false;
            // Setters check AllowUndo, so without this the reflective write would register another
            // undo action.
            if (m_dataObject is Agilent.TMFramework.Sequencing.Design.Definition)
            {
                oldAllowUndo = ((Definition)m_dataObject).AllowUndo;
                ((Definition)m_dataObject).AllowUndo = false;
                oldAllowReferenceValidation = ((Definition)m_dataObject).AllowReferenceValidation;
                ((Definition)m_dataObject).AllowReferenceValidation = false;
            }

            // Undo action: set to old value
            info.SetValue(m_dataObject, m_propertyValue, null);
            if (m_dataObject is Agilent.TMFramework.Sequencing.Design.Definition)
            {
                ((Definition)m_dataObject).AllowUndo = oldAllowUndo;
                ((Definition)m_dataObject).AllowReferenceValidation = oldAllowReferenceValidation;
            }

            // Swapping values: if 5 was saved and 7 is current, 5 is written and 7 kept, so the
            // next call writes 7 back.
            m_propertyValue = tmpValue;
            return this;
        }

        /// <summary>
        /// Overrides base class to provide additional invalidation.
        /// </summary>
        protected override void PerformInvalidate()
        {
            m_dataObject = null;
            m_propertyValue = null;
            // An empty name makes PerformUndo's guard return null.
            m_propertyName = string.Empty;
        }
        #endregion
    }
}
