using UnityEngine;

public class MyAudioClass
{
    public MyAudioType Type;
    public string Name;
    public AudioSource ASource;
    private float playTime;
    public bool IsBatch;
    public MyAudioClass(MyAudioType myAudioType, string audioName, AudioSource audioSource,bool isBatch)
    {
        this.Type = myAudioType;
        this.Name = audioName;
        this.ASource = audioSource;
        this.IsBatch = isBatch;
    }
    public float PlayTime
    {
        get
        {
            // Zero counts as unset, so a clip of zero length is re-read from the source on every
            // call; setASource clears the cached value when it swaps the clip.
            if (this.playTime <= 0)
            {
                this.playTime = this.getPlayTimeLength();
            }
            return this.playTime;
        }
    }
    public float Volume
    {
        get
        {
            return this.ASource.volume;
        }
        set
        {
            this.ASource.volume = value;
        }
    }
    public void Stop()
    {
        this.ASource.Stop();
    }
    public void Play()
    {
        this.ASource.Play();
    }
    public void Pause()
    {
        this.ASource.Pause();
    }
    private float getPlayTimeLength()
    {
        return this.ASource.clip == null ? 0 : this.ASource.clip.length;
    }
    public void setASource(string audioName, float volume, bool isLoop)
    {
        this.Stop();
        // Stop comes first so the old clip does not keep playing while the new one is set.
        this.ASource.clip = this.getResourceAudioClip(audioName);
        this.playTime = 0;
        this.ASource.volume = volume;
        this.ASource.loop = isLoop;

    }
    private AudioClip getResourceAudioClip(string audioName = null)
    {
        // With sound off the clip becomes null, and PlayTime then gives 0.
        if (!AppDataManager.IS.User.IsSound) return null;

        // The name is taken as a path under the "Audios" folder of any Resources directory,
        // without extension.
        string rootPath = "Audios/" + audioName;

        return Resources.Load(rootPath) as AudioClip;
    }
}
