/*
 * Plays one of two sound effects on request. Start takes them from the first and second
 * AudioSource components on this GameObject, in component order.
 */
using UnityEngine;

public class GameSound : MonoBehaviour
{
    private AudioSource destroyBlockSound; //BlockDestroyのAudioSource
    private AudioSource reduceLifeSound;   //ReduceLifeのAudioSource

    public void SoundDestroyBlock()
    {
        destroyBlockSound.PlayOneShot(destroyBlockSound.clip);
    }

    public void SoundReduceLife()
    {
        reduceLifeSound.PlayOneShot(reduceLifeSound.clip);
    }

    void Start()
    {
        // At least two AudioSource components are needed here, or reading audios[1] goes out of
        // range.
        AudioSource[] audios = gameObject.GetComponents<AudioSource>();
        destroyBlockSound = audios[0];
        reduceLifeSound = audios[1];
    }

    void Update()
    {
        
    }
}
