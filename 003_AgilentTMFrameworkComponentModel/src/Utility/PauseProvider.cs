using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Threading;
using Agilent.TMFramework.ComponentModel.Exceptions;

namespace Agilent.TMFramework.ComponentModel.Utility
{
	/// <summary>
	/// A helper class for implementing the IPauseService interace.
	/// </summary>
	public class PauseProvider : IPauseService, IDisposable
	{
		/// <summary>
		/// A helper class for implementing the IPauseService interace.
		/// </summary>
		public PauseProvider()
		{
			m_parentPauseService = null;
		}

		public PauseProvider(object owner, IPauseService parentPauseService)
		{
			m_owner = (IComponent)owner;
			m_parentPauseService = parentPauseService;
		}

		public PauseProvider(object owner)
		{
			m_owner = (IComponent)owner;
			m_parentPauseService = null;

		}

		//request semaphore
		PausePointKind m_requestSemaphore = PausePointKind.None;
		//event which allows threads to see that they can continue from a pause
		ManualResetEvent m_continueFromPause = new ManualResetEvent(false);
		//event which allows threads to see that the provider has been completely stopped.
		ManualResetEvent m_waitForParentStop = new ManualResetEvent(false);
		//store the paused state
		bool m_paused = false;
		//store the stopped state
		bool m_stopped = false;
		//store the aborted state
		bool m_aborted = false;
		//hold a list of internal threads that this pause object supports.
		ArrayList m_threadsISupport = ArrayList.Synchronized(new ArrayList());
		//hold a list of threads that are to be pushed into a pause, stop or abort state
		ArrayList m_threadsIPush = ArrayList.Synchronized(new ArrayList());
		//hold a list of threads that have responded to a check
		ArrayList m_threadsAcknowledged = ArrayList.Synchronized(new ArrayList());
		//thread property holder
		Thread m_parentThread;
		//bool to determine whether or not to abort the parent thread on operation completion
		bool m_abortParentThreadOnCompletion = false;

		//service that the provider may have a relationship with.
		IPauseService m_parentPauseService;
		//the owner of this provider
		IComponent m_owner = null;

		/// <summary>
		/// Property that indicates whether or not the provider has become paused as requested.
		/// </summary>
		public bool IsPaused
		{
			get
			{
				return m_paused;
			}
		}

		/// <summary>
		/// Property the indicate if the provider has become stopped as requested.
		/// </summary>
		public bool IsStopped
		{
			get
			{
				return m_stopped;
			}
		}

		/// <summary>
		/// Property that indicates if the provider has become aborted as requested.
		/// </summary>
		public bool IsAborted
		{
			get
			{
				return m_aborted;
			}
		}

		/// <summary>
		/// Property that indicates what pause point request is active for the provider.
		/// </summary>
		public PausePointKind CurrentRequest
		{
			get
			{
				return m_requestSemaphore;
			}
		}

		/// <summary>
		/// Property indicating if there is an outstanding pause point request.
		/// </summary>
		public bool IsPauseRequested
		{
			get
			{
				return (m_requestSemaphore == PausePointKind.Pause);
			}
		}

		/// <summary>
		/// Property indicating if there is an outstanding stop point request.
		/// </summary>
		public bool IsStopRequested
		{
			get
			{
				return (m_requestSemaphore == PausePointKind.Stop);
			}
		}

		/// <summary>
		/// Property indicating if there is an outstanding abort point request.
		/// </summary>
		public bool IsAbortRequested
		{
			get
			{
				return (m_requestSemaphore == PausePointKind.Abort);
			}
		}

        /// <summary>
        /// Property holding the parent 
        /// </summary>
        public Thread ParentThread
        {
            set 
            {
                m_parentThread = value;
                m_threadsISupport.Clear();
                m_threadsIPush.Clear();
            }
        }

		/// <summary>
		/// This function pauses execution of the thread that it is called in, if there 
		/// is a pause request, and it suspends the thread that it is called in, if there is
		/// a stop or abort request.  If suspended, instead of paused, the thread that
		/// it is called in will be forced into a state of being aborted at a future time.
		/// </summary>
		/// <param name="caller">This value must be the instance from which this function is called.</param>
		/// <param name="requestType">The type of request to check for.</param>
		/// <param name="throwException">Determines whether or not to throw an exception upon a stop or abort.</param>
		public bool Check(object caller, PausePointKind requestType, bool throwException)
		{
			// Check returns true only on a stop or abort it handled here with throwException
			// false; a pause blocks and then falls through to the later tests and finally to the
			// parent service.
			object syncObj;

			//wait for the resume to occur on an asynchronous call
			if ((requestType & m_requestSemaphore) == PausePointKind.Pause)
			{
				// Acknowledging and the completeness check share one lock so two threads reporting
				// together cannot both see an incomplete set and leave the request unfinished.
				lock (syncObj = m_threadsAcknowledged.SyncRoot)
				{
					//add the thread to the list so that it can be accounted for when determining whether
					//all threads have responded.
					m_threadsAcknowledged.Add(Thread.CurrentThread);
					CheckComplete(requestType);
				}
				// The wait happens outside the lock; waiting inside would keep other threads from
				// acknowledging and the pause could never complete.
				m_continueFromPause.WaitOne();
			}
			//suspend threads on a stop
			if ((requestType & m_requestSemaphore) == PausePointKind.Stop)
			{
				// Only the parent thread waits for the stop to finish; any other thread leaves at
				// once, by exception or by returning true.
				if (Thread.CurrentThread != m_parentThread)
				{
					lock (syncObj = m_threadsAcknowledged.SyncRoot)
					{
						m_threadsAcknowledged.Add(Thread.CurrentThread);
						CheckComplete(requestType);
					}
					if (throwException)
						throw new StoppedException("Stopped");
					else
						return true;
				}
				else
				{
					lock (syncObj = m_threadsAcknowledged.SyncRoot)
					{
						m_threadsAcknowledged.Add(Thread.CurrentThread);
						CheckComplete(requestType);
					}
					// The parent blocks until SetRequestComplete signals completion, then resets
					// the event so a later stop or abort on this provider waits again.
					m_waitForParentStop.WaitOne();
					m_waitForParentStop.Reset();
					//clear the thread list so that resume continues to work (if the same operation service is being used)
					m_threadsAcknowledged.Clear();
					if (throwException)
						throw new StoppedException("Stopped");
					else
						return true;
				}
			}
			//abort threads on an abort.
			if ((requestType & m_requestSemaphore) == PausePointKind.Abort)
			{
				if (Thread.CurrentThread != m_parentThread)
				{
					lock (syncObj = m_threadsAcknowledged.SyncRoot)
					{
						m_threadsAcknowledged.Add(Thread.CurrentThread);
						CheckComplete(requestType);
					}
					if (throwException)
						throw new AbortedException("Aborted");
					else
						return true;
				}
				else
				{
					lock (syncObj = m_threadsAcknowledged.SyncRoot)
					{
						m_threadsAcknowledged.Add(Thread.CurrentThread);
						CheckComplete(requestType);
					}
					//wait for completion if we're doing an asynchronous call.
					m_waitForParentStop.WaitOne();
					m_waitForParentStop.Reset();
					//clear the thread list so that resume continues to work (if the same operation service is being used)
					m_threadsAcknowledged.Clear();
					if (throwException)
						throw new AbortedException("Aborted");
					else
						return true;
				}
			}

			//otherwise, check the parent pause provider service for parent callers that may be included.
			if (m_parentPauseService != null)
			{
				// With no local request matching, the decision passes up to the parent service, so
				// a nested provider also honours requests made on its parent.
				return (m_parentPauseService.Check(caller, requestType, throwException));
			}
			return false;
		}

		/// <summary>
		/// Checks for a stop or abort request.
		/// </summary>
		/// <param name="caller"></param>
		/// <exception cref="PauseException"></exception>
		public void Check(object caller)
		{
			// All matches whichever request is active, and stop or abort always throw from this
			// overload.
			Check(caller, PausePointKind.All, true);
		}

		/// <summary>
		/// Checks for a pause of the requested type.
		/// </summary>
		/// <param name="caller"></param>
		/// <param name="requestType"></param>
		public void Check(object caller, PausePointKind requestType)
		{
			Check(caller, requestType, true);
		}

		/// <summary>
		/// Registers a thread with this provider so that it can respond to stop or abort requests
		/// and also so that it can be suspended for pause requests if desired.
		/// </summary>
		/// <param name="thread"></param>
		/// <param name="autoSuspend"></param>
		public void RegisterThread(Thread thread, bool autoSuspend)
		{
			m_threadsISupport.Add(thread);
			if (autoSuspend)
				m_threadsIPush.Add(thread);
		}

		/// <summary>
		/// Registers a thread with this provider so that it can respond to stop or abort requests
		/// and also so that it can be suspended for pause requests.
		/// </summary>
		/// <param name="thread"></param>
		public void RegisterThread(Thread thread)
		{
			RegisterThread(thread, false);
		}
        /// <summary>
        /// Clears all requests.
        /// </summary>
        public void ClearRequests()
        {
            // Setting the continue event releases any thread still waiting at a pause check.
            lock (this)
            {
                m_requestSemaphore = PausePointKind.None;
            }
            m_threadsAcknowledged.Clear();
            m_continueFromPause.Set();
        }


		/// <summary>
		/// This function pauses the provider and all threads registered with the provider.
		/// </summary>
		public void Pause()
		{
			// The event is reset before the request is published so a thread that sees Pause in
			// Check cannot pass the wait before it closes.
			m_continueFromPause.Reset();
			lock (this)
			{
				m_requestSemaphore = PausePointKind.Pause;
			}

			PushRequest(PausePointKind.Pause);
		}

		/// <summary>
		/// This function stops the provider and all threads registered with the provider.
		/// </summary>
		public void Stop()
		{
			// The stop event is reset first so the parent thread, on reaching its check, waits for
			// this stop rather than returning on a signal left from an earlier one.
			m_waitForParentStop.Reset();

			//set the semaphore to stopped.
			lock (this)
			{
				m_requestSemaphore = PausePointKind.Stop;
			}

			//Resume so that the threads can abort due to the stop request
			m_continueFromPause.Set();

			//push the stop onto the registered threads.
			PushRequest(PausePointKind.Stop);
                    
		}

		/// <summary>
		/// This function aborts the provider and all threads registered with the provider.
		/// </summary>
		public void Abort()
		{
			// Threads are aborted below, so reset the wait semaphore since those threads never will be resuming to check for a stop or abort.
			m_waitForParentStop.Reset();

			//set the semaphore to aborted.
			lock (this)
			{
				m_requestSemaphore = PausePointKind.Abort;
			}

			//Resume so that the threads can abort due to the stop request
			m_continueFromPause.Set();

			// Abort acknowledges on the calling thread through Check itself, which forces every
			// supported thread's state via CheckComplete.
			Check(this, PausePointKind.Abort, false);
		}

		/// <summary>
		/// This function resumes the provider to normal execution and also resumes all threads
		/// that were pushed into a pause state through the provider.
		/// </summary>
		public void Resume()
		{
			// Resume is only valid after a pause has fully completed; a pause still being
			// collected counts as not paused and throws.
			if (m_paused == true)
			{
				//set the pause state back to normal.
				lock (this)
				{
					m_requestSemaphore = PausePointKind.None;
					m_paused = false;
				}

				//clear the acknowledged thread list.
				m_threadsAcknowledged.Clear();

				//Resume all threads that are paused through this provider
				m_continueFromPause.Set();
				// Threads suspended by PushRequest are resumed here; threads waiting in Check were
				// already released by the event above.
				PushResume();
			}
			else
				throw new InvalidStateTransitionException(SR.GetString("ResumeStateException"));
		}

		/// <summary>
		/// Signals the service that the parent thread has completed because it
		/// is possible that the parent thread may not go straight to aborted or
		/// stopped without notification.
		/// </summary>
		public void ThreadCompleted(Thread thread)
		{
			//take the thread out of the supported list
			if (m_threadsISupport.Contains(thread))
				m_threadsISupport.Remove(thread);
			//take the thread out of the push list
			if (m_threadsIPush.Contains(thread))
				m_threadsIPush.Remove(thread);
		}

		/// <summary>
		/// Signals the service that a parent thread has acknowledged a check
		/// operation, so that completion can eventually be determined.  This function
		/// is used when processing is performed in another thread, but the parent wants
		/// completion ot be synchronized.
		/// </summary>
		/// <param name="thread"></param>
		public void ThreadAcknowledged(Thread thread)
		{
			object syncObj;
			lock (syncObj = m_threadsAcknowledged.SyncRoot)
			{
				//add the thread to the list so that it can be accounted for when determining whether
				//all threads have responded.
				m_threadsAcknowledged.Add(thread);
				CheckComplete(PausePointKind.All);
			}
		}

		/// <summary>
		/// Called with the acknowledged list locked, once every supported thread has answered; it
		/// clears the request before raising PauseCompleted.
		/// </summary>
		private void SetRequestComplete()
		{
			//handle a pause request completed
			if ((m_requestSemaphore & PausePointKind.Pause) == PausePointKind.Pause)
			{
				m_paused = true;
				//clear the semaphore.
				m_requestSemaphore = PausePointKind.None;
				m_threadsAcknowledged.Clear();
				if (this.PauseCompleted != null)
					PauseCompleted(this, new PauseCompleteEventArgs(PausePointKind.Pause));
			}

			//handle a stop request completed
			if ((m_requestSemaphore & PausePointKind.Stop) == PausePointKind.Stop)
			{
				m_stopped = true;

				//clear the semaphore.
				m_requestSemaphore = PausePointKind.None;
				if (this.PauseCompleted != null)
					PauseCompleted(this, new PauseCompleteEventArgs(PausePointKind.Stop));

				//abort the owner's thread if requested
				if (m_abortParentThreadOnCompletion)
				{
					//clear the acknowledged threads because that operation is completing
					m_threadsAcknowledged.Clear();
					// The parent thread is only aborted when PushRequest marked it, meaning it was
					// suspended or left running while the others were aborted.
					try
					{
						m_parentThread.Abort();
					}
					catch (ThreadStateException)
					{
						// A suspended thread receives the abort once it is resumed.
						m_parentThread.Resume();
					}
				}
				else
					m_waitForParentStop.Set();

			}

			//handle a abort request completed
			if ((m_requestSemaphore & PausePointKind.Abort) == PausePointKind.Abort)
			{
				m_aborted = true;

				//clear the semaphore.
				m_requestSemaphore = PausePointKind.None;
				if (this.PauseCompleted != null)
					PauseCompleted(this, new PauseCompleteEventArgs(PausePointKind.Abort));

				//abort the owner's thread if requested
				if (m_abortParentThreadOnCompletion)
				{
					//clear the acknowledged threads because that operation is completing
					m_threadsAcknowledged.Clear();
					m_parentThread.Abort();
				}
				else
					m_waitForParentStop.Set();
			}
		}

		//Internal utility functions
		private void CheckComplete(PausePointKind requestType)
		{
			//temporary list to hold threads that need to be taken out of the list
			ArrayList deadThreads = new ArrayList();

			//make sure that all threads that have been acknowledged are based on the original request.
			//if threads have been aborted they may erroneously say they've acknowledged a pause when in fact
			//they have aborted.  This causes quick operations to not operate properly if issues a pause immediately after starting.
			foreach (Thread listThread in m_threadsISupport.ToArray())
			{
				//check the thread list for existing threads in pause state.
				bool b_isAcknowledged = m_threadsAcknowledged.Contains(listThread);

				if (!b_isAcknowledged)
				{
					if (listThread.IsAlive)
					{
						//if the thread is alive, push the thread into the appropriate state.
						if (m_threadsIPush.Contains(listThread) || (requestType & m_requestSemaphore) == PausePointKind.Abort)
							//In the case of an Abort, ignore the m_threadsIPush and abort the thread.
							if ((requestType & m_requestSemaphore) == PausePointKind.Pause)
								PushRequestOn(requestType, listThread);
							else
								PushRequest(requestType);
					}
					else
						//add the thread to the temporary list to remove from the threadlist.
						deadThreads.Add(listThread);
				}
			}
			//clean out the dead threads.
			foreach (Thread listThread in deadThreads)
				ThreadCompleted(listThread);

			//do the actual completeness check
			bool allRespond = true;
			// An empty supported list counts as all responded, so the request completes on the
			// first acknowledgement.
			foreach (Thread listThread in m_threadsISupport)
			{
				bool b_isAcknowledged = m_threadsAcknowledged.Contains(listThread);
				if (!b_isAcknowledged)
					allRespond = false;
			}

			//set pause complete if all threads have responded.
			if (allRespond)
			{
				SetRequestComplete();
			}
		}

		private void PushRequestOn(PausePointKind requestType, Thread t)
		{
			//perform a thread action if a stop has been requested 
			//(and if the thread has responded to any requests in the meantime)
			if ((requestType & m_requestSemaphore) == PausePointKind.Stop)
			{
				t.Abort();
				m_threadsAcknowledged.Add(t);
			}
			//perform a thread action if an abort has been requested 
			//(and if the thread has responded to any requests in the meantime)
			if ((requestType & m_requestSemaphore) == PausePointKind.Abort)
			{
				t.Abort();
				m_threadsAcknowledged.Add(t);
			}
			//thread pauses on its own, so just add it to the list if the thread 
			//is alive if a pause has been requested
			if ((requestType & m_requestSemaphore) == PausePointKind.Pause)
			{
				t.Suspend();
				m_threadsAcknowledged.Add(t);
			}
		}

		private void PushRequest(PausePointKind requestType)
		{
			//perform a thread action if a stop has been requested 
			//(and if the thread has responded to any requests in the meantime)
			if ((requestType & m_requestSemaphore) == PausePointKind.Stop)
			{
				foreach (Thread t in m_threadsIPush.ToArray())
				{
					// The parent thread is suspended instead of aborted so its work can still
					// finish; it is aborted only once the stop completes.
					if (t != m_parentThread)
					{
						t.Abort();
						//take the thread off the running list since it has been aborted
						ThreadCompleted(t);
					}
					else
					{
						// don't abort the parent thread unless it's on request (after calls so much processing has been lost)
						t.Suspend();
						// This flag is never cleared here, so once set every later stop or abort
						// completion on this provider aborts the parent thread.
						m_abortParentThreadOnCompletion = true;
					}
					m_threadsAcknowledged.Add(t);
				}
			}
			//perform a thread action if an abort has been requested 
			//(and if the thread has responded to any requests in the meantime)
			if ((requestType & m_requestSemaphore) == PausePointKind.Abort)
			{
				//Abort all threads being monitored even if they aren't suspendable.
				foreach (Thread t in m_threadsISupport.ToArray())
				{
					if (t != m_parentThread)
					{
						t.Abort();
						//take the thread off the running list since it has been aborted
						ThreadCompleted(t);
					}
					else
						// don't abort the parent thread unless it's on request (after calls so much processing has been lost)
						m_abortParentThreadOnCompletion = true;
					m_threadsAcknowledged.Add(t);
				}
			}
			//thread pauses on its own, so just add it to the list if the thread 
			//is alive if a pause has been requested
			if ((requestType & m_requestSemaphore) == PausePointKind.Pause)
			{
				// The pause loop runs over the live list with no copy, so it must not remove
				// entries while iterating.
				foreach (Thread t in m_threadsIPush)
				{
					t.Suspend();
					m_threadsAcknowledged.Add(t);
				}
			}
		}

		/// <summary>
		/// Threads that died while suspended are removed so the next request does not wait on them.
		/// </summary>
		private void PushResume()
		{
			//Resume any threads that have been suspended due to a pause request
			//and have been not completed, aborted or stopped.
			//temporary list to hold threads that need to be taken out of the list
			ArrayList deadThreads = new ArrayList();

			foreach (Thread listThread in m_threadsIPush)
			{
				if (listThread.IsAlive)
				{
					//thread is alive, so resume execution through the pertinent thread service
					listThread.Resume();
				}
				else
				{
					//add the thread to the temporary list to remove from the threadlist.
					deadThreads.Add(listThread);
				}
			}

			//clean out the dead threads.
			foreach (Thread listThread in deadThreads)
			{
				ThreadCompleted(listThread);
			}
		}


		/// <summary>
		/// Event fired whenever a pause/stop/abort request is complete.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", MessageId = "m_continueFromPause", Justification = "Cannot call the dispose of the signal event until after PauseProvider has been disposed indirectly through Operation.Dispose()")]
		public event PauseCompleteEventHandler PauseCompleted;

		#region IDisposable Members

		/// <summary>
		/// IDisposable implementation.
		/// </summary>
		public void Dispose()
		{
		}

		#endregion
	}
}
