/*
 * Shows the host's mood through sprites named after the HostEmotion value, with or without the
 * matching animation.
 */
using UnityEngine;

public class Host : MonoBehaviour {

	public void PlayAnimation(HostEmotion emotion) {
		// For HostEmotion.shock this plays "Host_shock" and loads "host_head_shock".
		animation.Play("Host_" + emotion.ToString());
		
		transform.FindChild("head")
			.GetComponent<SpriteRenderer>()
			.sprite = Resources.Load<Sprite>("Art/Textures/host/host_head_" + emotion.ToString());
	}

	/// <summary>
	/// Swaps only the head sprite and plays no animation.
	/// </summary>
	public void ChangeFace(HostEmotion emotion) {
		transform.FindChild("head")
			.GetComponent<SpriteRenderer>()
			.sprite = Resources.Load<Sprite>("Art/Textures/host/host_head_" + emotion.ToString());
	}
}
