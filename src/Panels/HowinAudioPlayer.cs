// The older sound entry some scripts still call: an effect by name, played through USoundManager.
public static class HowinAudioPlayer
{
    public static void PlayEffect(string name)
    {
        USoundManager.Play(name);
    }
}
