namespace AnimationOrTween
{	
	/// <summary>
	/// Used to determine whether the object should be disabled after the tween finishes playing.
	/// </summary>

	public enum DisableCondition { DisableAfterReverse = -1, DoNotDisable = 0, DisableAfterForward = 1, }
}
