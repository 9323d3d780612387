/// <summary>
/// Device kinds MyDevice.DeviceCheck picks from the screen size, numbered from 0.
/// </summary>
public enum DEVICETYPE
{
	iPhone,
	iPhone4,
	iPhone5,
	iPad,
	iPadRetina,
	Android320x480,
	Android480x800,
	AndroidHD
}
