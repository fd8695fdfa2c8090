/*
 * Keeps one persistent audio object. The first instance to start becomes the static instance and
 * survives scene loads, and later copies destroy themselves. Background music on audiosource
 * begins two seconds after start. Static Play methods fire one-shot clips on the instance's
 * AudioSource and return quietly when no instance exists yet. Some one-shots are scaled by
 * gameSound, others play at full volume.
 */
using UnityEngine;
using DG.Tweening;
using GameFrame;
using GameContent;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SoundsManager : MonoBehaviour {
	/// <summary>
	/// Assigned in Start, so static calls made before the first Start are ignored.
	/// </summary>
	public static SoundsManager instance;
	public AudioClip Pick;
	public AudioClip LoadPanel;
	public AudioClip Put;
	public AudioClip KeySound;
	public AudioClip InvokeTool;
	public AudioClip OpenTool;
	public AudioClip Back;
	public AudioClip puzzleSolve;
	public AudioClip RealOpenDoor;
	public AudioClip Congratulations;
	public AudioClip Bubble;
	public AudioClip magic;
	public AudioSource audiosource;
	public AudioClip speaking;
	/// <summary>
	/// Volume scale passed to PlayOneShot by the methods that take it; 1 is full volume.
	/// </summary>
	public float gameSound=1;
	void Start () {
		if (instance == null) {
			instance = this;
		} 
		// A second copy, such as one carried by a reloaded scene, destroys its own GameObject and
		// stops here, so it neither persists nor restarts the music.
		if (instance != this) {
			Destroy (this.gameObject);
			return;
		} 
		DontDestroyOnLoad (this.gameObject);
		// Uses the audiosource field, while the other methods fetch the AudioSource with
		// GetComponent.
		audiosource.PlayDelayed (2f);
	}
	public void PauseMusic(){
		if (instance == null) {
			return;
		} 
		// Stop rewinds the music, so PlayMusic starts it again from the beginning rather than
		// resuming.
		GetComponent<AudioSource> ().Stop ();
	}
	public void PlayMusic(){
		if (instance == null) {
			return;
		} 
		GetComponent<AudioSource> ().Play ();
	}
	#region sounds
	/// <summary>
	/// Plays magic at full volume, ignoring gameSound.
	/// </summary>
	public static void Play_magic(){
		if (instance == null) {
			return;
		}
		instance.GetComponent<AudioSource> ().PlayOneShot (instance.magic);
	}
	public static void Play_RealOpenDoor(){
		if (instance == null) {
			return;
		}
		instance.GetComponent<AudioSource> ().PlayOneShot (instance.RealOpenDoor);
	}
	public static void Play_PuzzleSolve(){
		if (instance == null) {
			return;
		}
		instance.GetComponent<AudioSource> ().PlayOneShot (instance.puzzleSolve);
	}
	public static void PlaySound_Pick(){
		if (instance == null) {
			return;
		} 
		instance.GetComponent<AudioSource> ().PlayOneShot (instance.Pick);
	}
	public static void PlaySound_LoadPanel(){
		if (instance == null) {
			return;
		} 
		instance.GetComponent<AudioSource> ().PlayOneShot (instance.LoadPanel,instance.gameSound);
	}
	public static void PlaySound_PutOrDoor(){
		if (instance == null) {
			return;
		} 
		instance.GetComponent<AudioSource> ().PlayOneShot (instance.Put,instance.gameSound);
	}
	public static void PlaySound_Key(){
		if (instance == null) {
			return;
		} 
		instance.GetComponent<AudioSource> ().PlayOneShot (instance.KeySound,instance.gameSound);
	}
	public static void PlaySound_UseTool(){
		if (instance == null) {
			return;
		} 
		instance.GetComponent<AudioSource> ().PlayOneShot (instance.InvokeTool,instance.gameSound);
	}
	public static void PlaySound_OpenTool(){
		if (instance == null) {
			return;
		} 
		instance.GetComponent<AudioSource> ().PlayOneShot (instance.OpenTool,instance.gameSound);
	}
	public static void PlaySound_Back(){
		if (instance == null) {
			return;
		} 
		instance.GetComponent<AudioSource> ().PlayOneShot (instance.Back,instance.gameSound);
	}
	/// <summary>
	/// Plays the puzzleSolve clip, the same as Play_PuzzleSolve, but scaled by gameSound.
	/// </summary>
	public static void PlaySound_OpenDoor(){
		if (instance == null) {
			return;
		} 
		instance.GetComponent<AudioSource> ().PlayOneShot (instance.puzzleSolve,instance.gameSound);
	}
	public static void PlaySound_Congratulation(){
		if (instance == null) {
			return;
		} 
		instance.GetComponent<AudioSource> ().PlayOneShot (instance.Congratulations,instance.gameSound);
		print ("con");
	}
	public static void PlaySound_Bubble(){
		if (instance == null) {
			return;
		} 
		instance.GetComponent<AudioSource> ().PlayOneShot (instance.Bubble,instance.gameSound);
	}
	/// <summary>
	/// Plays any clip at the given strength, bypassing gameSound.
	/// </summary>
	public static void PlayAClip(AudioClip au,float strength){
		if (instance == null) {
			return;
		} 
		instance.GetComponent<AudioSource> ().PlayOneShot (au,strength);
	}
	#endregion
}
