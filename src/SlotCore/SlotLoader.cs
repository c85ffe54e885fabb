/*
 * Shows the child named "img" only while the screen is taller than it is wide. It checks every
 * frame and toggles the child only when the orientation changes.
 */
namespace SlotCore
{
	using UnityEngine;

	public class SlotLoader : MonoBehaviour
	{
		private GameObject mainGO;

		private bool portraitMode;

		private void Awake()
		{
			mainGO = transform.FindChild("img").gameObject;

			portraitMode = Screen.width < Screen.height;

			mainGO.SetActive(portraitMode);
		}

		private void Update()
		{
			if (portraitMode != Screen.width < Screen.height)
			{
				portraitMode = Screen.width < Screen.height;

				mainGO.SetActive(portraitMode);
			}
		}
	}
}
