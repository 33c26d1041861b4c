// Stand-in for the PlayMaker FSM runtime (HutongGames.PlayMaker), so that the project's actions can
// run here outside Unity. Only the members that the project calls; no states or transitions.
namespace HutongGames.PlayMaker
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Base of an action that a state runs: Reset in the editor, OnEnter when the state is entered.
    /// </summary>
    public abstract class FsmStateAction
    {
        public bool Finished { get; private set; }

        public virtual void Reset()
        {
        }

        public virtual void OnEnter()
        {
        }

        public void Finish()
        {
            Finished = true;
        }

        public void LogError(string text)
        {
            UnityEngine.Debug.LogError(text);
        }
    }

    /// <summary>
    /// An FSM's variables by name. A variable not there yet is created with its default, standing
    /// for one declared in the PlayMaker editor.
    /// </summary>
    public class FsmVariables
    {
        readonly Dictionary<string, NamedVariable> variables = new Dictionary<string, NamedVariable>();

        public FsmInt GetFsmInt(string name) { return Get<FsmInt>(name); }
        public FsmFloat GetFsmFloat(string name) { return Get<FsmFloat>(name); }
        public FsmBool GetFsmBool(string name) { return Get<FsmBool>(name); }
        public FsmString GetFsmString(string name) { return Get<FsmString>(name); }
        public FsmGameObject GetFsmGameObject(string name) { return Get<FsmGameObject>(name); }
        public FsmTexture GetFsmTexture(string name) { return Get<FsmTexture>(name); }
        public FsmArray GetFsmArray(string name) { return Get<FsmArray>(name); }

        T Get<T>(string name) where T : NamedVariable, new()
        {
            NamedVariable variable;
            if (!variables.TryGetValue(name, out variable))
            {
                variables[name] = variable = new T();
            }
            return (T)variable;
        }

        internal FsmVariables Clone()
        {
            FsmVariables clone = new FsmVariables();
            foreach (KeyValuePair<string, NamedVariable> pair in variables)
            {
                clone.variables[pair.Key] = pair.Value.Clone();
            }
            return clone;
        }
    }

    public abstract class NamedVariable
    {
        internal virtual NamedVariable Clone()
        {
            return (NamedVariable)MemberwiseClone();
        }
    }

    public abstract class FsmValue<T> : NamedVariable
    {
        public T Value;

        public override string ToString()
        {
            return Convert.ToString(Value);
        }
    }

    public class FsmInt : FsmValue<int> { }
    public class FsmFloat : FsmValue<float> { }
    public class FsmBool : FsmValue<bool> { }
    public class FsmGameObject : FsmValue<UnityEngine.GameObject> { }
    public class FsmTexture : FsmValue<UnityEngine.Texture> { }

    public class FsmString : FsmValue<string>
    {
        public FsmString()
        {
            Value = "";
        }
    }

    /// <summary>
    /// An array variable; its values are null while it is unset.
    /// </summary>
    public class FsmArray : NamedVariable
    {
        object[] values;

        public object[] Values { get { return values; } }
        public int Length { get { return values == null ? 0 : values.Length; } }
        public bool[] boolValues { get { return values == null ? null : values.Cast<bool>().ToArray(); } }

        public object Get(int index)
        {
            return values[index];
        }

        public void Set(int index, object value)
        {
            values[index] = value;
        }

        public void Resize(int length)
        {
            Array.Resize(ref values, length);
        }

        public void Reset()
        {
            values = null;
        }

        /// <summary>
        /// The list's items become the values; a null list leaves the array empty.
        /// </summary>
        public void SetArrayContents(IEnumerable list)
        {
            values = list == null ? new object[0] : list.Cast<object>().ToArray();
        }

        internal override NamedVariable Clone()
        {
            FsmArray clone = (FsmArray)base.Clone();
            clone.values = values == null ? null : (object[])values.Clone();
            return clone;
        }
    }

    public enum UIHint
    {
        FsmString,
        Variable
    }

    [AttributeUsage(AttributeTargets.All)]
    public class ActionCategoryAttribute : Attribute
    {
        public ActionCategoryAttribute(string category) { }
    }

    [AttributeUsage(AttributeTargets.All)]
    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string text) { }
    }

    [AttributeUsage(AttributeTargets.All)]
    public class UIHintAttribute : Attribute
    {
        public UIHintAttribute(UIHint hint) { }
    }
}

/// <summary>
/// An FSM on a GameObject: its variables, and the events sent to it, recorded so a run can see them.
/// </summary>
public class PlayMakerFSM : UnityEngine.MonoBehaviour
{
    public HutongGames.PlayMaker.FsmVariables FsmVariables = new HutongGames.PlayMaker.FsmVariables();
    public System.Collections.Generic.List<string> SentEvents = new System.Collections.Generic.List<string>();

    public void SendEvent(string eventName)
    {
        SentEvents.Add(eventName);
    }

    internal override UnityEngine.Component CloneFor(UnityEngine.GameObject owner)
    {
        PlayMakerFSM clone = (PlayMakerFSM)base.CloneFor(owner);
        clone.FsmVariables = FsmVariables.Clone();
        clone.SentEvents = new System.Collections.Generic.List<string>();
        return clone;
    }
}
