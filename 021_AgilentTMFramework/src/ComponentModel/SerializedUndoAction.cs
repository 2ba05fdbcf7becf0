/*
 * Captures an ISequenceSerializable object as serialized text when the undo action is built, and
 * writes that text back into the same object when the action is undone. Before each restore, the
 * object's current state is serialized and then kept as the stored text, so the next PerformUndo
 * swaps the state back again, and the same instance is returned to serve as the reverse action. An
 * exception while capturing or restoring invalidates the action, which drops both the object
 * reference and the stored text.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using Agilent.TMFramework.Sequencing.Design;
using System.Text;

namespace Agilent.TMFramework.ComponentModel
{
    public class SerializedUndoAction : UndoAction
    {
        /// <summary>
        /// Serialized snapshot to restore, replaced after every undo by the text the object held
        /// just before that undo.
        /// </summary>
        private string m_oldObjectValue;
        private ISequenceSerializable m_object;

        public SerializedUndoAction(ISequenceSerializable serializableObject, string name) 
        {
            try 
            {
                // Serialization runs before the fields are assigned, so a throw here leaves
                // m_object unset and Invalidate clears the rest.
                m_oldObjectValue = GetSerializedValue(serializableObject);
                m_object = serializableObject;
                Name = name;
            } 
            catch (Exception ) 
            {
                Invalidate();
            }
        }

        /// <summary>
        /// Serializes the object into a MemoryStream through a SequenceSerializer, copies the whole
        /// stream into a buffer and decodes it as UTF-8.
        /// </summary>
        private string GetSerializedValue(ISequenceSerializable serializableObject) 
        {
            Stream stream = new MemoryStream();
            SequenceSerializer serializer = new SequenceSerializer(stream);
            try 
            {
                serializableObject.GetObjectData(serializer, new StreamingContext(StreamingContextStates.All));
                // Flush writes the end of the XML document and pushes buffered output into the
                // stream, so Length below covers the full document.
                serializer.Flush();
                int streamSize = (int)stream.Length;
                byte[] buffer = new byte[streamSize];
                // Writing left the position at the end of the stream, so it is rewound before the
                // bytes are read back.
                stream.Seek(0, SeekOrigin.Begin);
                stream.Read(buffer, 0, streamSize);
                string serializedObject = Encoding.UTF8.GetString(buffer);
                serializer.Close();
                return serializedObject;
            } 
            finally 
            {
                serializer.Close();
            }
        }

        protected override UndoAction PerformUndo()
        {
            
            Stream inputStream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(m_oldObjectValue));
            SequenceSerializer inputSerializer = new SequenceSerializer(inputStream);
            try 
            {

                // The current state is captured before SetObjectData overwrites it, because it
                // becomes the text restored by the next undo.
                string currentValue = GetSerializedValue(m_object);

                // make sure to disable any undo behavior from the actions or IComponentImpl.OnComponentChanged when we set the new
                // value
                Definition impl = m_object as Definition;
                // Stays true for objects that are not a Definition, so the restore at the end has
                // no effect on them.
                bool allowUndo=true;
                if(impl!=null)
                {
                    allowUndo=impl.AllowUndo;
                    // Turning AllowUndo off while the old data is loaded keeps the restore from
                    // recording new undo actions; the previous setting is put back afterwards.
                    impl.AllowUndo=false;
                }
                m_object.SetObjectData(inputSerializer, new StreamingContext(StreamingContextStates.All));
                inputSerializer.Close();
                if(impl!=null)
                {
                    impl.AllowUndo=allowUndo;
                }

                m_oldObjectValue = currentValue;

            } 
            catch (Exception ) 
            {
                inputSerializer.Close();
                Invalidate();
            }
            return this;
        }

        /// <summary>
        /// Drops both references so an invalidated action holds no object and an empty snapshot.
        /// </summary>
        protected override void PerformInvalidate()
        {
            m_object = null;
            m_oldObjectValue = String.Empty;
        }
    }
}
