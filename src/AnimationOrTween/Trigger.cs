namespace AnimationOrTween
{
	/// <summary>
	/// Trigger tells the UITweener when to play.
	/// </summary>

	public enum Trigger { OnClick, OnHover, OnPress, OnHoverTrue, OnHoverFalse, OnPressTrue, OnPressFalse, OnActivate, OnActivateTrue, OnActivateFalse,OnDoubleClick, OnSelect, OnSelectTrue, OnSelectFalse }
}
