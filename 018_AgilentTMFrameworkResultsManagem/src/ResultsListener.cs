using System;

namespace Agilent.TMFramework.ResultsManagement
{
  /// <summary>
  /// Base class for objects providing services that process the information held on results records.
  /// </summary>
  /// <remarks>
  /// <para> Instances of this class are used with <see cref="ResultsEventServer.AddResultsListener"/> method to attach the listener to the data published by the test instruments. </para>
  /// <para> This class must be sub-classed to provide useful behaviour. </para>
  /// <para> This class is derived from <see cref="MarshalByRefObject"/> and it overrides the <see cref="InitializeLifetimeService"/> method to return <c>null</c> so that ResultsListeners made by one process can be accessed in another. </para>
  /// <para> The <see cref="Publish"/>, <see cref="Reset"/>, and <see cref="Close"/> methods are the key methods to override for custom listeners. </para>
  /// </remarks>
  ///<related type="Article" href="7C0E15C7-CE63-408b-8025-E963006DEE10#Implementing_a_Custom_Listener">Implementing a Custom Listener</related>
  public abstract class ResultsListener : MarshalByRefObject, IDisposable
	{
    #region Construction

    /// <summary> Default constructor. </summary>
    public ResultsListener()
    {
      m_listenerName = "";
    }
    #endregion

    #region Public Properties

    /// <summary>
    /// Gets the list of result names and strings known by the results framework, (including custom ones specified by this library, if any) that are globally available.
    /// </summary>
    /// <remarks>
    /// These names are stored in the results distribution file.
    /// </remarks>
    public ResultNames Names
    {
      get
      {
        return Results.Names;
      }
    }

    /// <summary> The user-specified name for this listener </summary>
    public string Name
    {
      get
      {
        return m_listenerName;
      }
      set
      {
        #region Preconditions
        if (value == null)
        {
          throw new ArgumentNullException("Name");
        }
        #endregion

        m_listenerName = value;
      }
    }

    /// <summary> The user specified name of this listener. </summary>
    private string m_listenerName;
    #endregion

    #region Public Methods

    /// <summary> Processes the given results record </summary>
    /// <param name="record"> The <see cref="ResultsRecord"/> object to process. </param>
    /// <remarks>
    /// <para>This method implements the desired functionality for this kind of listener.</para>
    /// </remarks>
    public virtual void Publish(ResultsRecord record)
    {
    }

    /// <summary> Resets the listener for a new run. </summary>
    /// <remarks>
    /// <para>This method implements the "reset" functionality for this kind of listener.</para>
    /// </remarks>
    public virtual void Reset()
    {
    }

    /// <summary> Closes this listener. </summary>
    /// <remarks>
    /// <para>This method implements the "close" functionality for this kind of listener.</para>
    /// </remarks>
    public virtual void Close()
    {
    }
    #endregion

    ///<summary>
    ///Releases the unmanaged resources used by the <see cref="ResultsListener"/> and the optionally releases the managed resources.
    ///</summary>
    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    ///<summary>
    ///Releases the unmanaged resources used by the <see cref="ResultsListener"/> and the optionally releases the managed resources.
    ///</summary>
    protected virtual void Dispose(bool disposing)
    {
    }

    #region Remoting Support

    /// <summary>
    /// Returns null always, allowing listener instances to live forever.
    /// </summary>
    public override Object InitializeLifetimeService()
    {
      // A null lease means the remoting infrastructure never expires this object, so clients in
      // other processes keep a valid proxy.
      return null;
    }
    #endregion
  }
}
