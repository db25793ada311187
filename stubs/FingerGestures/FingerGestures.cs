// Stand-in for the FingerGestures library: the base types the project's gesture classes derive from.
public abstract class Gesture
{
}

public class FingerEvent
{
}

public class FingerGestures
{
	public interface IFingerList
	{
	}
}

public class PointCloudGestureTemplate
{
}
