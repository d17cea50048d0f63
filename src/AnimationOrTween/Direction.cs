namespace AnimationOrTween
{	
	/// <summary>
	/// Animation direction tells the system whether the animation plays forward or backward by default.
	/// </summary>
	
	public enum Direction { Reverse = -1, Toggle = 0, Forward = 1,}
}
