// Stands in for two asset-store plugins: Google Analytics (GoogleAnalyticsV4, which here prints each
// event) and Simple Waypoint System's navMove (an animal's path walker, of which the game only stops).
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
	public void LogEvent (string eventCategory, string eventAction, string eventLabel, long value) =>
		Engine.Print ("Analytics: " + eventCategory + " / " + eventAction + " / " + eventLabel + " / " + value);
}

namespace SWS
{
	public class navMove : MonoBehaviour
	{
		public bool moving = true;
		public void Stop () => moving = false;
	}
}
