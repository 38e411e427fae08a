using UnityEngine;

namespace GGJ22.Audio
{

    /// <summary>
    /// An animal's sounds; each Play picks one of the clips at random.
    /// </summary>
    public class SFXObject : MonoBehaviour
    {

        public AudioSource audioSource;
        public AudioClip[] audioClips;

        public void Play()
        {
            audioSource.PlayOneShot( audioClips[Random.Range( 0, audioClips.Length )] );
        }

    }
}
