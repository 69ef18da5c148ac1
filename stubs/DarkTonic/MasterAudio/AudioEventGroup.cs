// Stand-in for the audio plug-in's event group: only ICustomEventReceiver names it.
namespace DarkTonic.MasterAudio
{
	public class AudioEventGroup { }
}
