/*
 * Tracks WWW requests on a singleton component. Each frame it fires the complete, error or timeout
 * callback, then disposes the request and forgets it. Send registers a request and enables the
 * component so Update runs. Update disables the component again once nothing is pending, so no
 * per-frame work is done while idle.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


public class HTTPClient : MonoBehaviorSingleton<HTTPClient> {
	
	public class Request
	{
		public delegate void OnWWWEvent(WWW www);
		
		public OnWWWEvent OnError;
		public OnWWWEvent OnComplete;
		public OnWWWEvent OnTimeout;
		
		/// <summary>
		/// Seconds before OnTimeout fires; zero or less means the request never times out.
		/// </summary>
		public float Timeout = 10f;
		/// <summary>
		/// Built up from deltaTime in Update, so it counts only the time the component is enabled.
		/// </summary>
		public float Time;
		public WWW www;
	}

	
	Dictionary<WWW, Request> requests;
	List<WWW> requestsToCheck;
	List<WWW> done;

	/// <summary>
	/// Relies on the collections created in Initialize; sending the same WWW twice throws in
	/// Dictionary.Add. Callbacks should be set on the returned Request before the next Update
	/// checks it.
	/// </summary>
	public Request Send(WWW request)
	{
		Request r = new Request ();
		r.www = request;
		requests.Add (request, r);
		enabled = true;
		return r;
	}

	protected override void Initialize ()
	{
		base.Initialize ();
		
		requests = new Dictionary<WWW, Request> ();
		requestsToCheck = new List<WWW> ();
		done = new List<WWW> ();
		
		enabled = false;
	}
	
	void Update()
	{
		// Keys are copied first so that callbacks can call Send without changing the dictionary
		// being enumerated; requests added that way are checked on the next frame.
		foreach( WWW w in requests.Keys)
		{
			requestsToCheck.Add(w);
		}

		foreach(WWW w in requestsToCheck)
		{
			Request request = requests[w];		
			request.Time += UnityEngine.Time.deltaTime;
			try
			{
				if(w.isDone && w.error == null)
				{
					if( request.OnComplete != null )
						request.OnComplete(w);
				}
				else if(w.error != null)
				{
					if(request.OnError != null)
						request.OnError(w);
				}
				else if(request.Timeout > 0 && request.Time >= request.Timeout)
				{
					if(request.OnTimeout != null)
						request.OnTimeout(w);
				}
			}	
			catch(Exception e)
			{
				// An exception from any callback is reported through OnError with the same WWW and
				// logged; an exception thrown there is logged by its message only.
				try
				{
					if(request.OnError != null)
						request.OnError(request.www);
				
					Debug.LogError(e.ToString());
				}
				catch(Exception ex)
				{
					Debug.LogError(@"Exception: " + ex.Message);
				}
			}
			finally
			{
				// Finished, failed or timed-out requests are removed this frame, so each one fires
				// at most one callback.
				if( w.error != null || w.isDone || (request.Timeout > 0 && request.Time >= request.Timeout))
				{
					done.Add(w);
				}
			}

		}
		
		// Each finished WWW is disposed here, after its callback has run.
		foreach(WWW w in done)
		{
			w.Dispose();
			requests.Remove(w);
		}
		
		requestsToCheck.Clear();
		done.Clear();
		
		if(requests.Count == 0)
			enabled = false;
	}
	
	/// <summary>
	/// Disposes all pending requests without firing any of their callbacks.
	/// </summary>
	protected override void Destroy()
	{
		base.Destroy ();
		
		foreach(WWW w in requests.Keys)
		{
			w.Dispose();
		}
		
		requests.Clear ();
		requestsToCheck.Clear ();
		done.Clear ();
	}
}
