/// <summary>
/// Interface sounds, played through AudioStore.
/// </summary>
public static class GUIAudio
{
    public static void PlayAccept()
    {
        AudioStore.Play("gui-accept");
    }

    public static void PlayCancel()
    {
        AudioStore.Play("gui-cancel");
    }

    public static void PlayPickup()
    {
        AudioStore.Play("gui-pickup");
    }
}
