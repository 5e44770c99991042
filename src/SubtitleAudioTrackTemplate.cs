using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Row for one subtitle or audio track in the track picker list; selecting its Toggle switches the
/// live or other player to that track.
/// </summary>
public class SubtitleAudioTrackTemplate : MonoBehaviour
{
		[SerializeField]
		private Text TrackName;

		/// <summary>
		/// Inits Subtitle and Audio Tracks the specified strValue, intId and strType.
		/// </summary>
		/// <param name="strValue">String value.</param>
		/// <param name="intId">Int identifier.</param>
		/// <param name="strType">String type.</param>
		public void Init (string strValue, int intId, string strType, bool isLive)
		{
				TrackName.text = strValue;
				// A listener is added on every Init call, so a reused row would fire once per
				// call; switching the toggle off sets no track.
				GetComponent<Toggle> ().onValueChanged.AddListener (delegate (bool isOn) {
						if (isOn) SetTrack (intId, strType, isLive);
				});

		}

		/// <summary>
		/// Sets the subtitle or audio track.
		/// </summary>
		/// <param name="intId">Int identifier.</param>
		/// <param name="strType">String type.</param>
		private void SetTrack (int intId, string strType, bool isLive)
		{
				// Any type other than "SUB" is treated as an audio track. intId must be a valid
				// index into the chosen player's track list.
				if (strType == "SUB") {
						if (isLive) {
								GameController.Instance.UMP_Live.SpuTrack = GameController.Instance.UMP_Live.SpuTracks [intId];
						} else {
								GameController.Instance.UMP_Other.SpuTrack = GameController.Instance.UMP_Other.SpuTracks [intId];
						}
				} else {
						if (isLive) {
								GameController.Instance.UMP_Live.AudioTrack = GameController.Instance.UMP_Live.AudioTracks [intId];
						} else {
								GameController.Instance.UMP_Other.AudioTrack = GameController.Instance.UMP_Other.AudioTracks [intId];
						}

				}
		}

}
