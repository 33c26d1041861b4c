namespace HutongGames.PlayMaker.Actions
{
	/// <summary>
	/// Base of the GDE actions that write a field.
	/// </summary>
	public abstract class GDESetActionBase : GDEActionBase
	{
	}
}
