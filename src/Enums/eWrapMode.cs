// Missing from the first commit: the path mode SplineInterpolator.StartInterpolation takes (PlebObstacle.cs).
public enum eWrapMode { ONCE, LOOP }
