namespace HutongGames.PlayMaker.Actions
{
	/// <summary>
	/// Base of the GDE actions: the item, and the field of it, that an action reads or writes.
	/// </summary>
	public abstract class GDEActionBase : FsmStateAction
	{
		[UIHint(UIHint.FsmString)]
		public FsmString ItemName;

		[UIHint(UIHint.FsmString)]
		public FsmString FieldName;

		public override void Reset()
		{
			ItemName = null;
			FieldName = null;
		}
	}
}
