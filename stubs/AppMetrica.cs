// Stand-in for the AppMetrica analytics SDK: it writes each event with its parameters to Debug.Log
// and sends nothing anywhere.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class AppMetrica
{
	public static readonly AppMetrica Instance = new AppMetrica();

	public void ReportEvent(string message)
	{
		Debug.Log("AppMetrica event " + message);
	}

	public void ReportEvent(string message, Dictionary<string, object> parameters)
	{
		Debug.Log("AppMetrica event " + message + " {" + string.Join(", ", parameters.Select(p => p.Key + ": " + p.Value)) + "}");
	}

	public void SendEventsBuffer()
	{
		Debug.Log("AppMetrica send buffer");
	}
}
