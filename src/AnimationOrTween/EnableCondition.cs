namespace AnimationOrTween
{	
	/// <summary>
	/// Used to determine what we should do when the tween is told to play while the game object is inactive.
	/// </summary>

	public enum EnableCondition { DoNothing = 0, EnableThenPlay = 1, }
}
