using UnityEngine;

public class RoomsEventsExample : MonoBehaviour {

	/// <summary>
	/// Raises the started room transition event. This is an example of how to subscribe to a rooms event.
	/// </summary>
	/// <param name="currentRoom">Current room index.</param>
	/// <param name="previousRoom">Previous room index.</param>
	public void StartedRoomTransition(int currentRoom, int previousRoom) {
		// Current room is logged first, then previous, matching the parameter order.
		Debug.Log(string.Format("Started Room Transition - Current Room:{0} - Previous Room:{1}", 
		                        currentRoom, previousRoom));
	}
	
	/// <summary>
	/// Raises the finished room transition event.
	/// </summary>
	/// <param name="currentRoom">Current room index.</param>
	/// <param name="previousRoom">Previous room index.</param>
	public void FinishedRoomTransition(int currentRoom, int previousRoom) {
		// Same format as the start message except the prefix, so start and finish lines can be
		// paired.
		Debug.Log(string.Format("Finished Room Transition - Current Room:{0} - Previous Room:{1}", 
		                        currentRoom, previousRoom));
	}
}
