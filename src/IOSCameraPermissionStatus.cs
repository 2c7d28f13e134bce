/*
 * The camera permission that AppPlayerPrefs.iOSARPermision stores as an int.
 */
public enum IOSCameraPermissionStatus
{
	NOT_ASKED = 0,
	GRANTED = 1,
	DENIED = 2
}
