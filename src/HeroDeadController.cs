/*
 * Waits until the attached sprite animation stops, then plays the death sound on a temporary audio
 * object and destroys this object.
 */
using UnityEngine;

public class HeroDeadController : MonoBehaviour {
	
	private tk2dSpriteAnimator m_Sprite;
	
	// Use this for initialization
	void Start () {
		m_Sprite = gameObject.GetComponent<tk2dSpriteAnimator>();
	}
	
	// Update is called once per frame
	void Update () {
		if(m_Sprite.Playing==false){
			GameObject audioPlayer = new GameObject("AudioPlayer");
			AudioSource source = (AudioSource)audioPlayer.AddComponent("AudioSource");
			source.clip = Resources.Load("Audio/dead") as AudioClip;
			source.volume = GameController.effectVolume;
			source.Play();
			// The audio object lives for the clip's length, so the sound outlasts the hero being
			// removed on the next line.
			Destroy(audioPlayer,source.clip.length);
			Destroy(gameObject);
		}
	}
}
