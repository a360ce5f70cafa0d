/*
 * Plays a motorcycle engine sound through an AudioSource that Start adds. "motorcycle1" plays
 * once, then Update swaps in "motorcycle2" on loop. The volume follows the sound-effect setting,
 * both when a clip starts and through the global volume event, from which OnDestroy unsubscribes.
 */
using UnityEngine;

public class MotorcycleSound : MonoBehaviour
{
    private AudioSource engineAudio;

    private bool isMotorEngineSoundPlaying;

    private void OnDestroy()
    {
        // Removing a new delegate built from the same method detaches the one that Start added.
        GlobalManager.instance.globalEventController.VolumeChangedEvent -= 
            new GlobalEventController.VolumeChanged(this.volumeChangeFun);
    }

    private void Start()
    {
        this.engineAudio = base.gameObject.AddComponent<AudioSource>();
        this.engineAudio.clip = (Resources.Load("Audio/SoundEffect/motorcycle1") as AudioClip);
        this.engineAudio.volume = GlobalManager.instance.playerInfoController.GetSoundVol();
        this.engineAudio.Play();
        GlobalManager.instance.globalEventController.VolumeChangedEvent += 
            new GlobalEventController.VolumeChanged(this.volumeChangeFun);
    }

    private void Update()
    {
        // The flag limits the swap to the first time the starting clip stops.
        if (!this.engineAudio.isPlaying && !this.isMotorEngineSoundPlaying)
        {
            this.isMotorEngineSoundPlaying = true;
            this.engineAudio.clip = (Resources.Load("Audio/SoundEffect/motorcycle2") as AudioClip);
            this.engineAudio.loop = true;
            this.engineAudio.volume = GlobalManager.instance.playerInfoController.GetSoundVol();
            this.engineAudio.Play();
        }
    }

    /// <summary>
    /// Only the sound volume is applied; musicVol is ignored.
    /// </summary>
    private void volumeChangeFun(float musicVol, float soundVol)
    {
        this.engineAudio.volume = soundVol;
    }
}
