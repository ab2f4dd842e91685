// Stand-in for the haptics plug-in, i.e. the phone's vibration motor: it keeps the last pulse
// triggered and prints it.
using System;

public class iOSHapticFeedback
{
	public enum iOSFeedbackType { ImpactMedium }

	public static readonly iOSHapticFeedback Instance = new iOSHapticFeedback();

	public iOSFeedbackType? lastTriggered;

	public void Trigger(iOSFeedbackType type)
	{
		lastTriggered = type;
		Console.WriteLine("Haptic pulse: " + type);
	}
}
