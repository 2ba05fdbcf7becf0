using System;
using System.Collections;
using System.Reflection;
using System.Reflection.Emit;
using System.Threading;

/// <summary>
/// Summary description for Vee2NetEvent.
/// </summary>
public partial class Vee2NetEvent : MarshalByRefObject
{
    /// <summary>
    /// Both fields are stored only to be passed on: m_managed2Vee becomes the first constructor
    /// argument of every bridge instance, m_veeRunAssemblyPath goes to the assembly generator.
    /// </summary>
    object m_managed2Vee;
    string m_veeRunAssemblyPath;
    //This hashtable maps a source object to an array of function names called 
    //when the event is fired. Key: object, Value: string[]
    Hashtable m_userFuncNamesTab;
    // Hashtable maps a source object to the connection point id and a NPort (INativePortInfo) object in VEE
    // The key is the source object.
    Hashtable m_idNPortIntPtrTab;
    // This hashtable maps a source object to array of Delegates that need to be removed.
    // The key is the source object.
    Hashtable m_delegatesTab;
    // This hashtable maps a source object's delegate bridge class name to its compiled assembly.
    // Key: string, Value:Assembly.
    Hashtable m_compiledAssemblies;
    // This hashtable maps a source object to its type. Key: object, Value: Type
    Hashtable m_sourceTypes;
    // This hashtable maps a source object. Key: object, Value: the source object.
    Hashtable m_sourceObjects;

    public Vee2NetEvent(object managed2Vee, string veeRunAssemblyPath)
    {
        m_managed2Vee = managed2Vee;
        m_veeRunAssemblyPath = veeRunAssemblyPath;
        m_userFuncNamesTab = new Hashtable();
        m_idNPortIntPtrTab = new Hashtable();
        m_delegatesTab = new Hashtable();
        m_compiledAssemblies = new Hashtable();
        m_sourceTypes = new Hashtable();
        m_sourceObjects = new Hashtable();
    }

    /// <summary>
    /// Returning null gives this remoted object an infinite lease, so it is not disconnected while
    /// bridges still call back into it.
    /// </summary>
    public override object InitializeLifetimeService()
    {
        // This is need to keep this object aliving indefinitely.
        return null;
    }

    /// <summary>
    /// Detaches every bridge delegate registered for the source and forgets it in all tables;
    /// returns 1 on success, 0 if any table lacks the source, in which case nothing is removed.
    /// </summary>
    public int RemoveFromEvent(IntPtr pUnkSourceObject)
    {
        string[] euserFuncNames = m_userFuncNamesTab[pUnkSourceObject] as string[];
        Type type = m_sourceTypes[pUnkSourceObject] as Type;
        object sourceObject = m_sourceObjects[pUnkSourceObject] as object;
        Delegate[] delegates = m_delegatesTab[pUnkSourceObject] as Delegate[];
        string eventName;

        if (euserFuncNames != null && type != null && sourceObject != null && delegates != null)
        {
            for (int i = 0; i < euserFuncNames.Length; i++)
            {
                eventName = euserFuncNames[i];
                string eventHandlerName;
                // Handler names have the form prefix_EventName; only the part after the first
                // underscore names the event. With no underscore IndexOf gives -1 and the whole
                // name is used.
                int c = eventName.IndexOf('_');
                eventHandlerName = eventName.Substring(c + 1);
                EventInfo ei = type.GetEvent(eventHandlerName);
                if (ei != null)
                {
                    // delegates[i] must line up with euserFuncNames[i], so both arrays have to be
                    // built in the same event order.
                    ei.RemoveEventHandler(sourceObject, delegates[i]);
                }
            }
            // All five tables are cleared together so a later call for the same source returns 0.
            m_userFuncNamesTab.Remove(pUnkSourceObject);
            m_sourceTypes.Remove(pUnkSourceObject);
            m_sourceObjects.Remove(pUnkSourceObject);
            m_delegatesTab.Remove(pUnkSourceObject);
            m_idNPortIntPtrTab.Remove(pUnkSourceObject);
            return 1;
        }
        else
        {
            return 0;
        }
    }

    // Creates a delegate bridge class to be used to route a managed event to VEE.
    private void CreateDelegateBridge(Type sourceType, string delegateBridgeClassName, string sourceFileName, string compiledFileName)
    {
        // The source assembly's version is handed to the generator, which builds the bridge
        // against it.
        string assemblyVersion = sourceType.Assembly.GetName().Version.ToString();

        // Bridges are cached by class name, so each class is generated and compiled at most once;
        // a name reused for another source type gets the cached assembly.
        Assembly compiledAssembly = m_compiledAssemblies[delegateBridgeClassName] as Assembly;

        if (compiledAssembly == null)
        {
            //Cache the delegate types and names
            ArrayList delegateTypes = new ArrayList();
            ArrayList eventNames = new ArrayList();

            EventInfo[] events = sourceType.GetEvents();
            for (int i = 0; i < events.Length; i++)
            {
                delegateTypes.Add(events[i].EventHandlerType);
                eventNames.Add(events[i].Name);
            }

            //Create a new delegate bridge assembly for this Event source
            DelegateBridgeAssemblyGenerator delegateBridge = new DelegateBridgeAssemblyGenerator(m_veeRunAssemblyPath, assemblyVersion, delegateBridgeClassName, sourceFileName, compiledFileName, sourceType.Assembly, delegateTypes, eventNames);

            // Generation runs on its own thread, but Join makes the call fully synchronous.
            Thread eventThread = new Thread(new ThreadStart(delegateBridge.GenerateAndCompileInMemory));
            eventThread.Start();
            eventThread.Join();

            // Exceptions on the worker thread do not propagate through Join, so the generator
            // keeps them and they are rethrown here; nothing is cached on failure and the next
            // call retries.
            if (delegateBridge.GenerateException != null)
            {
                throw delegateBridge.GenerateException;
            }
            else
            {
                m_compiledAssemblies.Add(delegateBridgeClassName, delegateBridge.CompiledAssembly);
            }
        }
    }

    /// <summary>
    /// Expects CreateDelegateBridge to have cached the assembly first; otherwise
    /// delegateBridgeAssembly is null and CreateInstance throws.
    /// </summary>
    private Delegate[] InstantiateDelegateBridge(string delegateBridgeClassName, IntPtr idNPortIntPtr, ArrayList delegateTypes, ArrayList eventNames)
    {
        Assembly delegateBridgeAssembly = m_compiledAssemblies[delegateBridgeClassName] as Assembly;
        // These must match the generated bridge constructor's parameters in number, order and
        // type.
        object[] arguments = {m_managed2Vee, idNPortIntPtr, this};
        object obj = delegateBridgeAssembly.CreateInstance(delegateBridgeClassName, true, BindingFlags.CreateInstance, null, arguments, null, null);

        Delegate[] delegates = new Delegate[delegateTypes.Count];

        for (int i = 0; i < delegateTypes.Count; i++)
        {
            // The generated class must have one method DelegateFunc_<event> per event, with a
            // signature matching that event's delegate type.
            string delegateFuncName = "DelegateFunc_" + (string)eventNames[i];

            delegates[i] = Delegate.CreateDelegate((Type)delegateTypes[i], obj, delegateFuncName);
            if (delegates[i] == null)
            {
                throw new ApplicationException();
            }
        }

        return delegates;
    }

    /// <summary>
    /// Only these seven exact types count; a subclass, enum or array of them does not.
    /// </summary>
    private bool IsDataTypeSupportedByVEE(Type type)
    {
        return (type.Equals(typeof(bool))
            || type.Equals(typeof(byte))
            || type.Equals(typeof(double))
            || type.Equals(typeof(short))
            || type.Equals(typeof(int))
            || type.Equals(typeof(float))
            || type.Equals(typeof(string)));
    }
}
