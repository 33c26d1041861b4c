namespace GameDataEditor
{
    using UnityEngine;

    /// <summary>
    /// A FactoryMachine item: a machine's icons and prefab.
    /// </summary>
    public class GDEFactoryMachineData : GDEItemData
    {
        public GDEFactoryMachineData(string key) : base(key, "FactoryMachine")
        {
        }

        public Texture2D isoIcon
        {
            get { return Get("isoIcon", path => Resources.Load<Texture2D>((string)path)); }
        }

        public Texture2D isoIconBusy
        {
            get { return Get("isoIconBusy", path => Resources.Load<Texture2D>((string)path)); }
        }

        public GameObject machinePrefab
        {
            get { return Get("machinePrefab", path => Resources.Load<GameObject>((string)path)); }
        }
    }
}
