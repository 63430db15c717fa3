// Stand-in for PlaySound.WPlaySound, which plays a Windows sound event; these machines have no
// sound device or Windows sound scheme, so the stand-in plays nothing.
namespace PlaySound
{
	/// <summary>
	/// Plays a named system sound event (a no-op here).
	/// </summary>
	public class WPlaySound
	{
		public static void PlaySoundEvent(string eventName)
		{
		}
	}
}
