using System;
using System.Collections;
using System.Reflection;
using System.Runtime.InteropServices;

public partial class Vee2NetEvent
{
    /// <summary>
    /// Connects the host's user functions to the events of a .NET object. Each name has the form
    /// prefix_EventName; a delegate bridge class per source type routes every named event to
    /// FireEvent. Returns 1 on success, 0 when a named event does not exist or the source is
    /// connected already.
    /// </summary>
    public int AddToEvent(IntPtr pUnkSourceObject, IntPtr idNPortIntPtr, string[] userFuncNames)
    {
        if (m_sourceObjects.ContainsKey(pUnkSourceObject))
        {
            return 0;
        }
        object sourceObject = Marshal.GetObjectForIUnknown(pUnkSourceObject);
        Type type = sourceObject.GetType();

        ArrayList delegateTypes = new ArrayList();
        ArrayList eventNames = new ArrayList();
        EventInfo[] events = new EventInfo[userFuncNames.Length];
        for (int i = 0; i < userFuncNames.Length; i++)
        {
            events[i] = type.GetEvent(userFuncNames[i].Substring(userFuncNames[i].IndexOf('_') + 1));
            if (events[i] == null)
            {
                return 0;
            }
            delegateTypes.Add(events[i].EventHandlerType);
            eventNames.Add(events[i].Name);
        }

        string delegateBridgeClassName = type.FullName.Replace('.', '_').Replace('+', '_') + "_DelegateBridge";
        CreateDelegateBridge(type, delegateBridgeClassName, null, null);
        Delegate[] delegates = InstantiateDelegateBridge(delegateBridgeClassName, idNPortIntPtr, delegateTypes, eventNames);
        for (int i = 0; i < events.Length; i++)
        {
            events[i].AddEventHandler(sourceObject, delegates[i]);
        }

        m_userFuncNamesTab[pUnkSourceObject] = userFuncNames;
        m_sourceTypes[pUnkSourceObject] = type;
        m_sourceObjects[pUnkSourceObject] = sourceObject;
        m_delegatesTab[pUnkSourceObject] = delegates;
        m_idNPortIntPtrTab[pUnkSourceObject] = idNPortIntPtr;
        return 1;
    }

    /// <summary>
    /// Called by a delegate bridge when an event fires: calls the user function connected to that
    /// event of the source with this connection id through the host's CallEventHandler. Values of
    /// the types the host takes are passed as they are, other objects as IUnknown pointers.
    /// </summary>
    public void FireEvent(object managed2Vee, IntPtr idNPortIntPtr, string eventName, object[] args)
    {
        foreach (DictionaryEntry entry in m_idNPortIntPtrTab)
        {
            if ((IntPtr)entry.Value != idNPortIntPtr)
            {
                continue;
            }
            foreach (string userFuncName in (string[])m_userFuncNamesTab[entry.Key])
            {
                if (userFuncName.Substring(userFuncName.IndexOf('_') + 1) != eventName)
                {
                    continue;
                }
                object[] hostArgs = new object[args.Length];
                for (int i = 0; i < args.Length; i++)
                {
                    hostArgs[i] = (args[i] == null || IsDataTypeSupportedByVEE(args[i].GetType()))
                        ? args[i] : Marshal.GetIUnknownForObject(args[i]);
                }
                managed2Vee.GetType().InvokeMember("CallEventHandler", BindingFlags.Public | BindingFlags.Instance | BindingFlags.InvokeMethod,
                    null, managed2Vee, new object[] {idNPortIntPtr, userFuncName, hostArgs});
            }
        }
    }
}
