using UnityEngine;
using UnityEngine.EventSystems;

namespace UnityStandardAssets.CrossPlatformInput
{
	public class InputAxisScrollbar : MonoBehaviour
	{
		public string axis;   // The name of the axis to be controlled

		private void Update()
		{

		}


		/// <summary>
		/// Maps a scrollbar value from 0..1 to an axis value of -1..1, e.g. 0.5 gives 0.
		/// </summary>
		public void HandleInput(float value)
		{
			CrossPlatformInputManager.SetAxis(axis, (value*2) - 1);
		}
	}
}
