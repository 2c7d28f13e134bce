/// <summary>
/// Shared spline types: a parameterless end callback and modes for endpoints, orientation and
/// wrapping.
/// </summary>
public delegate void OnEndCallback();

public enum eEndPointsMode
{
	AUTO = 0,
	AUTOCLOSED = 1,
	EXPLICIT = 2
}

public enum eOrientationMode
{
	NODE = 0,
	TANGENT = 1
}

public enum eWrapMode
{
	ONCE = 0,
	LOOP = 1
}
