/*
 * Starts the attached AudioSource after a delay given in seconds, turning the delay into a sample
 * count at the configured rate.
 */
using System;

[Serializable]
public class PlaySound : UnityEngine.MonoBehaviour
{
    public int samplesPerSecond;

    public PlaySound()
    {
        this.samplesPerSecond = 44100;
    }

    public virtual void PlayCompleteSound(object delay)
    {
        UnityEngine.AudioSource source = (UnityEngine.AudioSource)this.GetComponent(
            typeof(UnityEngine.AudioSource));

        object delayText = delay;
        if (!(delay is string))
        {
            delayText = Boo.Lang.Runtime.RuntimeServices.Coerce(delayText, typeof(string));
        }
        // The delay in seconds times the sample rate gives the delay in samples, e.g. "0.5" at
        // 44100 gives 22050.
        source.Play((ulong)(float.Parse((string)delayText) * this.samplesPerSecond));
    }

    public virtual void Main()
    {
    }
}
