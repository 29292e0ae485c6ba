// Stand-in for iPhoneSpeaker (iOS audio-route plugin): there is no speaker to route to, so it does nothing.
public static class iPhoneSpeaker
{
    public static void ForceToSpeaker()
    {
    }
}
