using UnityEngine;
using System.Collections.Generic;

//This script register events with pendin time, instanceated singleton
public class TimeScheduleManager
{
	
	private static TimeScheduleManager instance;
	
	//must be serializable
	private List<TimedEvent> data;
	
	Dictionary<string,TimedEvent> batchedData;
	
	private TimeScheduleManager()
	{
		
	}
	
	
	public static TimeScheduleManager Instance 
	{
		get
		{
			
			if (instance == null)
			{
				instance = new TimeScheduleManager ();
				instance.Load ();//loads the data
			}
			
			return instance;
		}
	}
	
	
	
	private void Load ()
	{
		data = GameSerializer.Instance.GetElement<List<TimedEvent>> ("pendingEvents");
		
		// An empty list is saved on first run. The name cache always starts empty.
		if (data == null)
		{
			data = new List<TimedEvent> ();
			Save ();
		}
		
		
		batchedData = new Dictionary<string, TimedEvent> ();
		
	}
	
	
	private void Save ()
	{
		GameSerializer.Instance.SaveElement<List<TimedEvent>> (data, "pendingEvents");
	}
	
	
	
	/// <summary>
	/// The first lookup of a name scans the list and caches the first match. Returns null when no
	/// event has that name.
	/// </summary>
	private TimedEvent GetEvent (string name)
	{
		
		if (!batchedData.ContainsKey (name))
		{//rescue the event from data and cache it
			foreach (TimedEvent t in data)
			{
				if (t.name == name)
				{
					batchedData.Add (name, t);
					break;
				}
			}
		}
		
		if (batchedData.ContainsKey (name))
			return batchedData [name];
		
		return null;
		
	}
	
	
	//here you can register events of a given amount of seconds
	public void RegisterEvent (string name, float totalTimeSeconds)
	{
		
		// Re-registering a name reuses the stored object, moves it to the end and restarts its
		// timer. If nothing matches, removing the new object does nothing.
		TimedEvent evento = new TimedEvent ();
		foreach (TimedEvent t in data)
		{
			if (t.name == name)
			{
				evento = t;
			}
		}
		data.Remove (evento);
		
		evento.name = name;
		evento.totalTime = totalTimeSeconds;
		evento.StartNow ();
		data.Add (evento);
		
		//cache it
		if (!batchedData.ContainsKey (name))
			batchedData.Add (name, evento);
		batchedData [name] = evento;
		
		
		Save ();
		
	}
	
	
	public bool EventExists (string name)
	{
		return GetEvent (name) != null;
	}
	
	
	/// <summary>
	/// Throws for an unregistered name, so check EventExists first.
	/// </summary>
	public bool IsEventFinished (string name)
	{
		
		return GetEvent (name).IsFinished ();
		
	}
	
	/// <summary>
	/// Goes negative once the event has finished.
	/// </summary>
	public float GetEventPedingTime (string name)
	{
		return GetEvent (name).GetPendingTime ();
	}
	
}



//class to be serializeable the cached object is not the one we save and load, but lets keep it separated

[System.Serializable]
public class TimedEvent
{
	public string name;
	/// <summary>
	/// Uses local time and is saved, so timers keep running between sessions and move when the
	/// clock changes.
	/// </summary>
	public System.DateTime started;
	public float totalTime;//in seconds
	
	
	public TimedEvent ()
	{
	
	}
	
	
	public void StartNow ()
	{
		started = System.DateTime.Now;
	}
	
	public bool IsFinished ()
	{
		return (float)(System.DateTime.Now - started).TotalSeconds > totalTime;
	}
	
	public float GetPendingTime ()
	{
		return totalTime - (float)(System.DateTime.Now - started).TotalSeconds;
	}
	
	
}
